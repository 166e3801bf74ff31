/*
 * Wraps the Facebook SDK in a persistent singleton. InitFB starts the SDK and, for a user who is
 * already logged in, fetches their first name and ID; other methods share to the feed and send app
 * invites. The leaderboard path runs from setScore, through a publish-permission login when
 * needed, to a score POST and then QueryScores. QueryScores rebuilds RankInfo_List from the app's
 * scores with one avatar request per entry, and after a delay it asks the active scene's rank
 * panel to redraw from that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

using Facebook.Unity;
using UnityEngine.SceneManagement;

using Facebook.MiniJSON;
using System;



public class FacebookManager : MonoBehaviour {

	/// <summary>
	/// Assigned only in Awake, so it points at whichever FacebookManager woke most recently.
	/// </summary>
	static FacebookManager _instance;

	[HideInInspector]
	public bool IsLoggedIn {get; set;}

	[HideInInspector]
	public string ProfileName {get; set;}

	[HideInInspector]
	public string ProfileID {get; set;}

    private string tempScore;

    Dictionary<string, string> MyScore_Dic = new Dictionary<string, string>();

    public string AppLinkURL { get; set;}

    string appLink_ = "https://fb.me/YOUR_APP_LINK_ID";
    string PicLink = "http://game-studio.example//dm/DM_S.png";


    //---------

    public List<RankInfo> RankInfo_List = new List<RankInfo>();

    //---------------------------------------------------------------------------------
    public static FacebookManager Instance {

		get{
			
			// AddComponent runs Awake straight away, and Awake assigns _instance, so the first
			// access returns the new component.
			if (_instance == null) {
                
				GameObject go = new GameObject ("FB_Manager");
				go.AddComponent<FacebookManager> ();
			}
			return _instance;
		}
	}

	static FacebookDelegate<IGraphResult> graphCallback;


	[Serializable]
	public class RankInfo
	{
		public string Score;
		public string Name;
		public string ID;
		public Sprite Avatar;
	}

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		// Overwrites _instance without checking for an existing one, unlike the audio singletons.
		_instance = this;
	}

	public void InitFB()
	{
		if(!FB.IsInitialized)
        {
            // Guarded so a second call does nothing. SetInit runs once the SDK is ready, and
            // OnHideUnity runs when SDK screens hide or show the game.
            FB.Init (SetInit, OnHideUnity);
		}
	}

	private void SetInit()
	{
		if(FB.IsLoggedIn)
		{
            GetProfile();
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		// Freezes game time while an SDK screen covers the game and sets it back to 1 when the
		// game shows again.
		if (!isGameShown)
        {
			Time.timeScale = 0;
		}
        else
        {
			Time.timeScale = 1;
		}
	}
    
	public void GetProfile(){
		
		FB.API ("/me?fields=first_name", HttpMethod.GET, DisplayUserName);
	}

	void DisplayUserName(IResult result)
	{
		if (result.Error == null)
		{
			// Concatenating with an empty string turns the dictionary's object values into text.
			ProfileName = ""+result.ResultDictionary["first_name"];
			ProfileID = ""+result.ResultDictionary["id"];
		}
		else
		{
			Debug.Log (result.Error);
		}
	}


	public void FBShare(string Title ,string Caption , string Description , string picture)
	{
        FB.FeedShare(
            string.Empty,
            new Uri(appLink_),
            Title,
            Caption,
            Description,
            new Uri(picture),
            string.Empty,
            ShareCallback
        );
	}

	public void ShareIAP(string title,string caption,string message,string description,string link,string picture){
		Dictionary<string,string> data = new Dictionary<string, string>();

		data ["name"] = title;
		data ["caption"] = caption;
		data ["message"] = message;
		data ["description"] = description;
		data ["link"] = link;
		data ["picture"] = picture;

		// Posts straight to the user's feed through the Graph API with these fields; the reply is
		// only logged.
		FB.API ("me/feed",HttpMethod.POST,delegate(IGraphResult r) {
		
			Debug.Log(" Share = "+r.RawResult);
		},data);
	}


	private void ShareCallback (IResult result) {
		if (result.Cancelled) {
			Debug.Log ("Share Cancelled!");
		} else if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("Error on share!");
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			Debug.Log ("Success on share!");
		}
	}


	public void FBInvite()
	{
		FB.Mobile.AppInvite(
			new Uri(appLink_),
            new Uri(PicLink),
			InviteCallback
		);
	}
	private void InviteCallback(IResult result)
	{
		if(result.Cancelled)
        {
			Debug.Log("Invite Cancelled");
		}
        else if (!string.IsNullOrEmpty(result.Error))
        {
			Debug.Log("Error on invite!");
		}
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
			Debug.Log("Success on Invite");
		}
	}


	//-------------------------------Score
	public void setScore(int score)
	{
        // Only a score at or above the stored best is posted. MyScore_Dic keeps the value so that
        // PublishLogInCallback can post it after the permission login.
        if (score >= PlayerInfo_Manager.PlayerInfo.BestScore)
        {
            MyScore_Dic["score"] = score.ToString();
            if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                FB.API("/me/scores", HttpMethod.POST, setScoreCallback, MyScore_Dic);
            }
            else
            {
                
                List<string> SharePermissions = new List<string>();
                SharePermissions.Add("publish_actions");

                FB.LogInWithPublishPermissions(SharePermissions, PublishLogInCallback) ;
            }
        }
	}

    void PublishLogInCallback(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("PublishCallback : " + result.Error);

        }
        else if (result.RawResult != null)
        {
            Debug.Log("PublishCallback : " + result.RawResult);
            FB.API("/me/scores", HttpMethod.POST, setScoreCallback, MyScore_Dic);
        }
    }

	void setScoreCallback(IResult result)
	{
        if (result.Error != null)
        {
            Debug.Log("ScoreCallback : " + result.Error);

        }
		else if (result.RawResult != null)
        {
            Debug.Log("ScoreCallback : " + result.RawResult);
		}

        // Runs after both success and error, so the board is queried again whatever the POST
        // returned.
        QueryScores();
		
	}


    public void QueryScores() {

        // Emptied first so that the list holds only entries from this query's replies.
        RankInfo_List.Clear();
        FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, QueryScoresCallback);
    }

	void QueryScoresCallback(IResult result){
        

		var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        List<object> scoresList = (List<object>)dict["data"];

        Debug.Log("Scroes Callback : " + result.RawResult);

        foreach (var score in scoresList) {


			var entry = score as Dictionary<string, object>;
			var user = entry["user"] as Dictionary<string, object>;
            
            string UserID = user["id"].ToString();

            // Each entry's avatar is fetched by its own request. An entry joins the list only if
            // its picture arrives without error, in the order the replies come back.
            FB.API(Util.GetPictureURL(UserID, 128, 128), HttpMethod.GET, delegate (IGraphResult pictureResult) {

                if (pictureResult.Error != null)
                {
                    Debug.Log(pictureResult.Error);
                }
                else
                {
                    // The sprite takes a 128×128 area from the texture's origin, with its pivot at
                    // the bottom-left corner (Vector2 zero).
                    RankInfo_List.Add(new RankInfo()
                    {
                        Score = entry["score"].ToString(),
                        Name = user["name"].ToString(),
                        ID = user["id"].ToString(),
                        Avatar = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2())
                    });
                }

            });
        }
        StartCoroutine(DelaySortAndShowRankInfo());
    }

    IEnumerator DelaySortAndShowRankInfo() {
        // A fixed 0.8 second wait that does not track the picture replies; whatever RankInfo_List
        // holds at that point is what the panel reads.
        yield return new WaitForSeconds(0.8f);

        // In PlayScene the panel is refreshed only while it is active; any other scene refreshes
        // the main scene's rank panel.
        if (SceneManager.GetActiveScene().name == "PlayScene") {
            if (Manager_PlayScene.Manager.RankCtrl.gameObject.activeSelf)
            {
                Manager_PlayScene.Manager.RankCtrl.setRankFieldInfo();
            }
        }
        else
        {
            Manager_MainScene.Manager.RankCtrl.setRankFieldInfo();
        }
    }

}
