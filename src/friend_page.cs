/*
 * Runs the Facebook friends leaderboard page. Start initialises the SDK only once per run, through
 * the static is_init, and each login path ends in GetDetails. GetDetails clears earlier results,
 * posts the local best score when it is at least the Facebook one, and requests the profile and
 * the app scores. ScoresCallback fills scores and starts one picture download per user. Update
 * picks the offline, logged-out or logged-in panel and, once scores exist, draws the ranked rows
 * and applies each picture when it arrives.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Facebook;

public class friend_page : MonoBehaviour {

	public NetworkReachability isonline;
	public static friend_page Reference;

	public GameObject before_login, after_login,offline;

	public GameObject friendListPerf;
	public Transform startpoint_1, startpoint_2;

	public Shader pic_shad;

	private List<object> friends;
	private Dictionary<string, string> profile;
	private Dictionary<string ,object> scores;

	public UILabel username;
	public UITexture user_pic;
	public UILabel myscore;
	private Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();

	/// <summary>
	/// One flag per rank row; DrawRanks checks only the first, so the rows are built once per
	/// GetDetails.
	/// </summary>
	public bool [] showed = new bool[10];
	/// <summary>
	/// Rank rows keyed by user id, the same keys that scores and friendImages use.
	/// </summary>
	private Dictionary<string,Transform> FLlist = new Dictionary<string,Transform>();

	public GameObject circuit_sign;

	public UISprite recom_sprite;
	public UIAtlas rec;

	public GameObject plz_ref;

	public static bool is_init = false;

	public void SetInit()
	{
		// Runs as FB.Init's completion callback and then asks for the current login state, whose
		// answer goes to LoginCallback.
		enabled = true;

		FB.GetAuthResponse(LoginCallback);
	}
	
	public void ClickLogin()
	{
		FB.Login("email,publish_actions", LoginCallback);
	}
	
	public void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}

	void Start(){

		Reference = this;
		PersistantGameData.CheckFirst();

		// Any object named Friend_list is removed before the page sets up.
		Destroy(GameObject.Find("Friend_list"));


		if(!is_init){
			FB.Init(SetInit, OnHideUnity);
			is_init = true;
		}

		showed = new bool[10];

		if(PersistantGameData.FacebookShare){
			circuit_sign.SetActive(false);
		}

		// This covers the visits where FB.Init is skipped and SetInit therefore never runs.
		if(FB.IsLoggedIn){
			this.GetDetails();
		}

		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Friend_Page");
        }
	}	
	
	void Update(){

		isonline = Application.internetReachability;

		myscore.text = "Score " + PersistantGameData.BestScoreFacebook.ToString();

		if(PersistantGameData.FacebookRecommend){
			recom_sprite.spriteName = "recommend_friend_no_coins";
		}
		else{
			recom_sprite.spriteName = "recommend_friends";
		}

		// Having no connection takes priority over login state. Once logged in, rows are drawn
		// only after scores has arrived, and plz_ref is shown until then.
		if(isonline == NetworkReachability.NotReachable){
			offline.SetActive(true);
			before_login.SetActive(false);
			after_login.SetActive(false);
		}
		else if(!FB.IsLoggedIn){

			offline.SetActive(false);
			before_login.SetActive(true);
			after_login.SetActive(false);
		}
		else{
			offline.SetActive(false);
			before_login.SetActive(false);
			after_login.SetActive(true);

			if(scores != null)
			{
				plz_ref.SetActive(false);

				DrawRanks();

				// Pictures arrive by coroutine after the rows exist, so each frame applies any
				// picture that has loaded since, once: it leaves friendImages when its row shows it.
				foreach(KeyValuePair<string, Transform> t in FLlist)
				{
					Texture texture;
					
					if(friendImages.TryGetValue(t.Key,out texture)){
						
						Material mat_2 = new Material(pic_shad);
						mat_2.mainTexture = texture;
						t.Value.transform.Find("pic").GetComponent<UITexture>().material = mat_2;
						friendImages.Remove(t.Key);

					}
				}
			}
			else
			{
				plz_ref.SetActive(true);
			}
		}
	}

	private void LogCallback(string response) {
		Debug.Log(response);
	}

	//Get the user's public profile and friends' IDs.
	public void LoginCallback(FBResult result){

		// The 250-circuit reward is given only while FacebookShare is false, and setting
		// FacebookShare makes it a one-time grant; it is saved straight away.
		if(!PersistantGameData.FacebookShare && FB.IsLoggedIn){
			//code where you give out the tokens
			PersistantGameData.CircuitAmountOwned += 250;
			PersistantGameData.FacebookShare = true;
			PersistantGameData.SaveItems();
		}
		FbDebug.Log("call login: "  + FB.UserId);
		GetDetails();

		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Facbook_Login");
        }
	}
	
	public void GetDetails(){
		// Clearing scores makes Update show plz_ref and stop drawing rows until the new scores
		// arrive.
		scores = null;
		friends = null;
		profile = null;

		//Reset the flag
		for (int a = 0; a < 10; a++)
		{
			showed[a] = false;
		}
		friendImages = new Dictionary<string, Texture>();
		// Rows from an earlier reply are removed, so DrawRanks lays them out afresh.
		foreach(Transform row in FLlist.Values){
			Destroy(row.gameObject);
		}
		FLlist.Clear();

		// A tie also posts. For example, a local 600 over a Facebook 500 posts 600. The Facebook
		// best is updated without waiting for the reply.
		if(PersistantGameData.BestScoreFacebook <= PersistantGameData.BestScoreLocal){
			Dictionary<string,string> score_data = new Dictionary<string, string>();
			score_data["score"] = PersistantGameData.BestScoreLocal.ToString();

			FB.API("/me/scores",HttpMethod.POST,(r) =>
          {
          },score_data);

			PersistantGameData.BestScoreFacebook = PersistantGameData.BestScoreLocal;
		}

		FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", HttpMethod.GET, APICallback);
		FB.API("/app/scores?fields=score,user.limit(9)",HttpMethod.GET,ScoresCallback);

	}

	public void DrawRanks(){

		// Ranks count from 1. The first four rows stack down from startpoint_1 and the rest from
		// startpoint_2, 80 units apart: rank 4 sits 320 below its start point, rank 5 at its start
		// point and rank 9 320 below.
		int i_iter = 1;

		if(!showed[i_iter - 1]){
			foreach(object a in scores.Values){
				
				Dictionary<string,object> dict = (Dictionary<string,object>)a;
				Dictionary<string,object> user = (Dictionary<string,object>)dict["user"];
				
				GameObject fr_1;
				
				// The name is cut at the first space, and only the part before it is shown.
				string fname = ((string)user["name"]).Split(' ')[0];
				
				object score = dict["score"];
				
				if(i_iter <= 4){
					fr_1 = (GameObject)Instantiate(friendListPerf,this.startpoint_1.position,Quaternion.identity);
					fr_1.transform.parent = this.after_login.transform;
					fr_1.transform.localScale = new Vector3 (1, 1, 1);
					fr_1.transform.localPosition += new Vector3(0,i_iter * -80,0);
				}
				else{
					fr_1 = (GameObject)Instantiate(friendListPerf,this.startpoint_2.position,Quaternion.identity);
					fr_1.transform.parent = this.after_login.transform;
					fr_1.transform.localScale = new Vector3 (1, 1, 1);
					fr_1.transform.localPosition += new Vector3(0,(i_iter - 5) * -80,0);
				}
				
				
				fr_1.transform.Find("rank").GetComponent<UILabel>().text = ("Rank " + i_iter);
				fr_1.transform.Find("name").GetComponent<UILabel>().text = fname;
				fr_1.transform.Find("score").GetComponent<UILabel>().text = "Score " + score.ToString();
				
				Material mat_1 = new Material(pic_shad);
				
				Texture texture;
				
				// A picture that has already loaded is applied here; pictures that load later are
				// applied by Update.
				if(friendImages.TryGetValue((string)user["id"],out texture)){
					
					mat_1.mainTexture = texture;
					fr_1.transform.Find("pic").GetComponent<UITexture>().material = mat_1;
					
				}
				
				FLlist.Add((string)user["id"],fr_1.transform);
				
				showed[i_iter - 1] = true;
				
				i_iter = i_iter + 1;
			}
		}
	}

	public void ScoresCallback(FBResult response){

		// From here scores is non-null, which lets Update start drawing rows.
		scores = new Dictionary<string, object>();

		List<object> scoresList = FBUtil.DeserializeScores(response.Text);

		foreach(object a in scoresList){

			Dictionary<string,object> dict = (Dictionary<string,object>) a;
			Dictionary<string,object> user = (Dictionary<string,object>)dict["user"];

			scores.Add((string)user["id"],a);
			StartCoroutine(GetFriendTexture((string)user["id"]));

		}
	}

	public IEnumerator GetFriendTexture(string uid){
		
		string url = FBUtil.GetPictureURL(uid, 128, 128);
		
		WWW www = new WWW(url);
		yield return www;
		
		// A load that an earlier GetDetails started may end after a later one's: the last one stays.
		friendImages[uid] = www.texture;
	}


	//------ Start to get the user's info

	public void APICallback(FBResult response)
	{
		print ("response: " + response.Text);

		// The welcome label uses first_name from the profile reply, and the same reply also gives
		// the friends list.
		profile = FBUtil.DeserializeJSONProfile(response.Text);
		print (FB.UserId);
		username.text = "Welcome " + profile["first_name"];
		
		FBUtil.TextureCallback myCallBack = delegate(Texture texture) {
			user_pic.material.mainTexture = texture;
		};
		
		StartCoroutine(FBUtil.GetPictureTexture(FB.UserId, 128, 128, null, true, myCallBack));
		
		friends = FBUtil.DeserializeJSONFriends(response.Text);

	}
	
	private void UserPicCallback(Texture t) {
		user_pic.material.mainTexture = t;
	}


}
