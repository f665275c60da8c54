// Stand-in for the social network plug-ins (login and photo upload); a test may make them refuse.
using UnityEngine;
using System.IO;

public class SocialNetwork
{
	public static SocialNetwork Facebook = new SocialNetwork("Facebook");
	public static SocialNetwork Twitter = new SocialNetwork("Twitter");

	public bool refuseLogin = false;
	public bool refusePost = false;
	public bool loggedIn = false;
	public string lastPostText;
	public string lastPostImage;
	public int posts = 0;

	string mName;

	public SocialNetwork(string name)
	{
		mName = name;
	}

	public bool Login()
	{
		loggedIn = !refuseLogin;
		Debug.Log(mName + " login " + (loggedIn ? "succeeded" : "refused"));
		return loggedIn;
	}

	public bool Post(string text, string imagePath)
	{
		if (!loggedIn || refusePost || string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
		{
			Debug.Log(mName + " post failed: " + imagePath);
			return false;
		}
		lastPostText = text;
		lastPostImage = imagePath;
		posts++;
		Debug.Log(mName + " posted \"" + text + "\" with " + imagePath);
		return true;
	}

	public static void Reset()
	{
		Facebook = new SocialNetwork("Facebook");
		Twitter = new SocialNetwork("Twitter");
	}
}
