// Stand-in for the Tapstream attribution SDK: prints the session it would start.
using UnityEngine;

public class Tapstream
{
    public class Config
    {
    }

    public static void Create(string accountName, string developerSecret, Config config)
    {
        Debug.Log("Tapstream: would start a session for account " + accountName);
    }
}
