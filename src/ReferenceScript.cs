/*
 * Holds a list of sprites set in the Inspector and finds them by name.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour 
{

	public Sprite[] sprites;


	/// <summary>
	/// Searches in order and returns the first sprite whose name exactly matches, or null if none
	/// does.
	/// </summary>
	internal Sprite GetSprite(string name)
	{
		for(int i=0;i<sprites.Length ;i++)
		{
			if(sprites[i].name.Equals(name))
			{
				return sprites[i];
			}		
		}
		return null;
	}
}
