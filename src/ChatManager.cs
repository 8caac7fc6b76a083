/*
 * Wraps the chat library as a lazily created singleton and buffers incoming chat for the game.
 * Init copies the key and two channel ids from Game_Data, starts the library and registers the
 * nested observer. After Login, the observer's OnLogin joins both channels, and a successful join
 * sets the login flag that getLoginState reports. Messages on the first channel fill the chat
 * buffer; messages on the second fill the PMD buffer along with their extra text. Each buffer
 * keeps 20 entries and then overwrites the oldest in a ring.
 */
using drarevik;
using System.Collections.Generic;
using UnityEngine;

public class ChatManager {

	public static ChatManager _instance;


	public ChatManager.ChatObserver observer = new ChatManager.ChatObserver();

	//appky
	private string appky = "YOUR_CHAT_APP_KEY";

	//频道
	private static string channel1 = "6fe82a8a-36b3-42f0-8704-8a1b59767197";
	private static string channel2 = "97555470-dc37-4f8f-81fe-eaf75301580a";

	private bool loginState = false;

	public static ChatManager GetInstance(){
		if (_instance == null) {
			_instance = new ChatManager ();
		}
		return _instance;
	}
	/// <summary>
	/// Call before Login or any send, because the key and channel ids used afterwards are only
	/// taken from Game_Data here.
	/// </summary>
	public void Init(){
		appky = Game_Data.chat_key;
		channel1 = Game_Data.channel_world;
		channel2 = Game_Data.channel_horse_run;
		DrareVik.Init (appky);
		DrareVik.EnableLog (false);
		DrareVik.ClearCache ();
		DrareVik.AddObserver (observer);
	}

	public void RemoveObserver(){
		DrareVik.RemoveObserver (observer);

	}

	/// <summary>
	/// The result is not returned; it arrives later in ChatObserver.OnLogin.
	/// </summary>
	public void Login(string pid,string nicname){
		DrareVik.Login (pid);
		DrareVik.SetProfile (nicname, string.Empty, string.Empty);
	}

	public void LoginOut(){
		DrareVik.Logout ();
	}

	public void JoinChannel(){
		DrareVik.JoinChannel (channel1);
		DrareVik.JoinChannel (channel2);
	}

	public void LevelChannel(){
		DrareVik.LeaveChannel (channel1);
		DrareVik.LeaveChannel (channel2);
	}
	public void sendChatMsg( string txt )
	{
		GLTarget target = new GLTarget (GLTargetType.Channel, channel1);
		DrareVik.SendText (target, txt, string.Empty);
	}

	public void sendPMDMsg( string txt,string extr )
	{
		GLTarget target = new GLTarget (GLTargetType.Channel, channel2);
		DrareVik.SendText (target, txt, extr);
	}

	/// <summary>
	/// Becomes true only once a channel join succeeds, not when Login is called.
	/// </summary>
	public bool getLoginState (){
		return observer.LoginState;
	}

	public class ChatObserver : DrareVikObserver
	{
		/// <summary>
		/// Capacity of each ring buffer; the index lists below are assumed to hold exactly this
		/// many entries once full.
		/// </summary>
		private const int MAX_MSGCOUNT = 20;

		public delegate void ChatEvent();
		public ChatManager.ChatObserver.ChatEvent SendMsgSuccCallBack;
		public ChatManager.ChatObserver.ChatEvent SendMsgFailCallBack;

		public List<ChatData> ChatDataList = new  List<ChatData>();
		public bool MSG_FULL_STATE = false;
		public List<int> ChatIndexList = new List<int> ();
		public List<ChatData> PMDMsgList = new  List<ChatData>();
		public bool PMD_FULL_STATE = false;
		public List<int> PMDIndexList = new List<int> ();

		/// <summary>
		/// The constructor resets both of these to 0, so the 20 here never takes effect.
		/// </summary>
		public int MsgIndex = 20;
		public int PMDIndex = 20;

		public bool LoginState = false;

		public ChatObserver(){
			ChatDataList.Clear ();
			ChatIndexList.Clear ();
			PMDMsgList.Clear ();
			PMDIndexList.Clear ();
			MSG_FULL_STATE = false;
			PMD_FULL_STATE = false;
			MsgIndex = 0;
			PMDIndex = 0;
		}

		/// <summary>
		/// Joining the channels is chained here, so a failed login never reaches OnJoinChannel.
		/// </summary>
		private void OnLogin(GLTarget target, GLError error)
		{
			if (error == null) {
				ChatManager.GetInstance ().JoinChannel ();
				Debug.Log ("login succ");
		
			} else {
				Debug.Log("login fail:" + error.ToString());
				LoginState = false;
			}
		}

		private void OnLogout(GLError error )
		{
			if (error == null) {
				Debug.Log("login_out");
		
			} else {
				Debug.Log("login_out:" + error.ToString());
			}
		}
	    
		private void OnJoinChannel(GLTarget channel, GLError error )
		{
			if (error == null) {
				LoginState = true;
			}else{
				LoginState = false;
				Debug.Log("JoinChannel:" + error.ToString());
			}
		}
		private void OnLeaveChannel(GLTarget channel, GLError error )
		{
			Debug.Log ("LeaveChannel:" + error);
		}

		private void OnReceiveMessage(GLMessage message)
		{
			if (message.Receiver.Account.Equals (channel1)) {
				Add_ChatDate (message);
			}
			if (message.Receiver.Account.Equals (channel2)) {
				Add_PMDDate (message);
			}

		}

		/// <summary>
		/// Successful sends are buffered here as well, so the player's own lines appear in the
		/// chat. A failure triggers the callback only for the first channel.
		/// </summary>
		private void OnSendMessage(GLMessage message, GLError error )
		{
			if ( error == null) {
				if (message.Receiver.Account.Equals (channel1)) {
					Add_ChatDate (message);
				}
				if (message.Receiver.Account.Equals (channel2)) {
					Add_PMDDate (message);
				}
			} else {
				if (message.Receiver.Account.Equals (channel1)) {
					if (SendMsgFailCallBack != null) {
						SendMsgFailCallBack ();
					}
				}
			}
		}

		/// <summary>
		/// MsgIndex is the next slot to write. Worked case: after 20 adds MsgIndex is 20, so the
		/// 21st add resets it to 0, marks the buffer full and overwrites slot 0.
		/// </summary>
		private void Add_ChatDate(GLMessage message){
			if (MsgIndex >= MAX_MSGCOUNT) {
				MsgIndex = 0;
				MSG_FULL_STATE = true;
			}
			if (MSG_FULL_STATE == true) {
				ChatData data = ChatDataList [MsgIndex];
				data.sender = message.Sender.Nickname;
				data.data = message.Text;
				data.state = true;
				// ChatIndexList maps display position to slot. It starts as 0..19, and after
				// overwriting slot 0 every entry shifts by one modulo 20, giving 1..19,0. Position
				// 0 is then the oldest slot and position 19 the newest.
				for (int i = 0; i < MAX_MSGCOUNT; i++) {
					ChatIndexList [i]++;
					if (ChatIndexList [i] >= MAX_MSGCOUNT) {
						ChatIndexList [i] = 0;
					}
				}
			} else {
				ChatData data = new ChatData ();
				data.sender = message.Sender.Nickname;
				data.data = message.Text;
				data.state = true;
				ChatIndexList.Add (ChatDataList.Count);
				ChatDataList.Add (data);
			}

			MsgIndex++;
			if (SendMsgSuccCallBack != null) {
				// The success callback fires only for messages whose sender nickname matches the
				// player's tribe name.
				if (message.Sender.Nickname == (Game_Data.tribe.name)) {
					SendMsgSuccCallBack ();
				}
			}
			Debug.Log ("Chat 添加消息");
		}

		/// <summary>
		/// Same ring logic as Add_ChatDate, but it also stores ExtraText and fires no callback.
		/// </summary>
		private void Add_PMDDate(GLMessage message){
			if (PMDIndex >= MAX_MSGCOUNT) {
				PMDIndex = 0;
				PMD_FULL_STATE = true;
			}
			if (PMD_FULL_STATE == true) {
				ChatData data = PMDMsgList [PMDIndex];
				data.sender = message.Sender.Nickname;
				data.data = message.Text;
				data.extral = message.ExtraText;
				data.state = true;
				for (int i = 0; i < MAX_MSGCOUNT; i++) {
					PMDIndexList [i]++;
					if (PMDIndexList [i] >= MAX_MSGCOUNT) {
						PMDIndexList [i] = 0;
					}
				}
			} else {
				ChatData data = new ChatData ();
				data.sender = message.Sender.Nickname;
				data.data = message.Text;
				data.extral = message.ExtraText;
				data.state = true;
				PMDIndexList.Add (PMDMsgList.Count);
				PMDMsgList.Add (data);
			}

			PMDIndex++;
			Debug.Log ("PMD 添加消息");
		}
		
	}
}
