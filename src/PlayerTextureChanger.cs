/*
 * Gives every menu player renderer the body and hair materials at the selected index, starting
 * from UserPrefs.playerID. The index must be valid in both arrays.
 */
using UnityEngine;

public class PlayerTextureChanger : MonoBehaviour
{
    Material[] playerMaterials;
    public Material[] body_materials;
    public Material[] hair_materials;
    int index;

    public SkinnedMeshRenderer[] menu_player_renderer;


    void Start()
    {
        index = UserPrefs.playerID;

        TextureChange(index);
    }

    public void TextureChange(int index)
    {
        foreach (SkinnedMeshRenderer playerRenderer in menu_player_renderer)
        {
            playerRenderer.materials = new Material[] { body_materials[index], hair_materials[index] };
        }
    }

}
