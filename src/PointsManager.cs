/*
 * Resets the shared points at Awake. Each score call adds exactly one point, whatever its
 * argument, and refreshes the HUD count.
 */
using UnityEngine;

public class PointsManager : MonoBehaviour
{
    void Awake()
    {
        Variables.points = 0;
    }

    public void updateScore(string name)
    {
        AddPrey();
    }

    public void updateScoreTagBased(string tag)
    {
        AddPrey();
    }

    void AddPrey()
    {
        Variables.points++;
        SingletonForScripts<References>.Instance._eventHandlerHUD.setPreyCount();
    }
}
