/*
 * Forwards each click, with its GameObject, to an owned SubMenusListener's myOnClick.
 */
using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour
{
    SubMenusListener sml = new SubMenusListener();

    public void OnClick(GameObject obj)
    {
        sml.myOnClick(obj);

    }

}
