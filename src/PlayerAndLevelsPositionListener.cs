/*
 * Places the player at a per-level start point taken from the children of a parent transform.
 */
using UnityEngine;

public class PlayerAndLevelsPositionListener : MonoBehaviour {

    Transform[] player_position_per_level;
    public Transform player_position_parent;
    Transform player;

    /// <summary>
    /// Must be called by other code; the child index equal to UserPrefs.currentLevel is used, so
    /// that value must be below the child count.
    /// </summary>
    public void SetStart()
    {
        GetPositions();
        player = GameObject.FindWithTag("Player").transform;
        Transform start_point = player_position_per_level[UserPrefs.currentLevel];
        player.position = start_point.position;
        // Copies the start point's Euler angles, so the player faces the way the marker does.
        player.rotation = Quaternion.Euler(start_point.eulerAngles.x, start_point.eulerAngles.y, start_point.eulerAngles.z);
    }

    void GetPositions()
    {
        // Rebuilt on every call, in child order, so level 0 maps to the first child.
        player_position_per_level = new Transform[player_position_parent.childCount];
        for(int i=0;i<player_position_parent.childCount;i++)
        {
            player_position_per_level[i] = player_position_parent.GetChild(i);
        }
    }
}
