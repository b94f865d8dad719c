/*
 * Debug IMGUI harness for a ChatRoom. Its buttons connect, disconnect and send test messages to
 * the country and clan channels, while Update pumps the room every frame.
 */
using UnityEngine;
using Rambo.Chat;

public class ChatTester : MonoBehaviour {
    private ChatRoom _room;

	// Use this for initialization
	void Start () {
	    _room = new ChatRoom();
	}
	
    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only for the event in
    /// which the click lands, so each press triggers its action once.
    /// </summary>
    public void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "Connect"))
        {
            _room.Connect("10.0.1.54", 3050, "userName", "YOUR_SESSION_TOKEN", "RU", "2", "2","2");
        }

        if (GUI.Button(new Rect(100, 200, 100, 100), "Disconnect"))
        {
            _room.Disconnect();
        }

        if (GUI.Button(new Rect(100, 300, 100, 100), "Send"))
        {
            _room.Send("test msg", ChatChannel.Country);
        }
        if (GUI.Button(new Rect(100, 400, 100, 100), "Send to Clan"))
        {
            _room.Send("test CLAN!!!!! msg", ChatChannel.Clan);
        }
    }
	// Update is called once per frame
	void Update () {
        if (_room != null)
            _room.Update();
	}
}
