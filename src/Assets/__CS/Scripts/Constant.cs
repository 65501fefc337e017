/*
 * Connects the game to the Android side. Awake stores the scene instance in a static handle. The
 * other methods call static methods on a Java activity class, or instance methods on Unity's
 * current player activity. The status, reward and JiFei getters ask Java on every call and keep
 * the answer in the matching public field, while the free-coin flag is held only in C#. The banner
 * calls send a scene number (1 to open, 0 to destroy) before the show or hide call.
 * AndroidJavaClass calls rely on the game running on Android.
 */
using UnityEngine;

public class Constant : MonoBehaviour {
	
	public static Constant instance;
	public int nStatus;
	public bool bOpenFreeCoin = false;
    public bool bReward = true;
    public bool bJiFei = true;


    void Awake()
    {

		// A later Awake on another instance overwrites this handle. GameManager.Quit reaches exit
		// through it, so an Awake must have run before Quit is used.
		instance = this;
        
        Debug.Log("Constant Start");
	}

	// Use this for initialization
	void Start () {
		
	}


	public int getStatus(){
		AndroidJavaClass obj = new AndroidJavaClass ("com.unity.www.MainActivity");
		// Each call makes a new class handle and overwrites nStatus with the Java result, so the
		// field holds the last value read.
		nStatus = obj.CallStatic<int> ("getStatus");
		return nStatus;
	}

    public bool getReward()
    {
        AndroidJavaClass obj = new AndroidJavaClass("com.unity.www.MainActivity");
        bReward = obj.CallStatic<bool>("getReward");
        return bReward;
    }

    public bool getJiFei()
    {
        AndroidJavaClass obj = new AndroidJavaClass("com.unity.www.MainActivity");
        bJiFei = obj.CallStatic<bool>("getJiFei");
        return bJiFei;
    }

    public bool getOpenFreeCoin(){
		return bOpenFreeCoin;
	}
	public void setOpenFreeCoin(bool b){
		bOpenFreeCoin = b;
	}
	// Update is called once per frame
	void Update () {
		
	}

	//像java代码传入数据
	public void exit()
	{
		AndroidJavaClass obj = new AndroidJavaClass ("com.unity.www.MainActivity");
		obj.CallStatic ("exit");
	}


	//播放视频
	public void openVideo(string name)
	{
		AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		// If the Java side reports no current activity, the video call is skipped without error.
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
		if (jo != null) {
            jo.Call("openVideo", name);//调用播放视频接口
		}
	}

    //插屏
    public void openInsert(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            jo.Call("openInsert", num);
        }
    }

    //banner
    public void openBanner()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            // The scene id is sent before the banner call; destroyBanner sends 0 in the same
            // order.
            jo.Call("setScene", 1);
            jo.Call("openBanner");
        }
    }

    public void destroyBanner()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            jo.Call("setScene", 0);
            jo.Call("destroyBanner");
        }
    }
}
