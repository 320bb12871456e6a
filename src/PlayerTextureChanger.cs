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
        index = UserPrefs.currentPlayer;

        TextureChange(index);
    }

    public void TextureChange(int index)
    {
    }

}
