// Stand-in for the analytics service: prints each design event.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        Debug.Log("Design event: " + eventName);
    }
}
