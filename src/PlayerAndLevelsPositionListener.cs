using UnityEngine;

public class PlayerAndLevelsPositionListener : MonoBehaviour {

    Transform[] player_position_per_level;
    public Transform player_position_parent;
    Transform player;

    public void SetStart()
    {
        GetPositions();
        player = GameObject.FindWithTag("Player").transform;
        Transform temp_player = player_position_per_level[UserPrefs.currentLevel];
        player.position = temp_player.position;
        player.rotation = Quaternion.Euler(temp_player.eulerAngles.x, temp_player.eulerAngles.y, temp_player.eulerAngles.z);
    }

    void GetPositions()
    {
        player_position_per_level = new Transform[player_position_parent.childCount];
        for(int i=0;i<player_position_parent.childCount;i++)
        {
            player_position_per_level[i] = player_position_parent.GetChild(i);
        }
    }
}
