using UnityEngine;

public class TapStreamManager : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

	
	// Use this for initialization
	void Start ()
	{
	    if (UserPrefs.isAmazonBuild == false)
	    {
	        Tapstream.Config config = new Tapstream.Config();
	        Tapstream.Create("YOUR_TAPSTREAM_ACCOUNT", "YOUR_TAPSTREAM_SDK_SECRET", config);
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
