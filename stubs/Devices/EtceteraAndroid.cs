// Stand-in for the Android OS dialogs plug-in: keeps what would be on screen so it can be read back.
using UnityEngine;

public static class EtceteraAndroid
{
	public static string progressDialogTitle;
	public static string progressDialogMessage; // null when hidden
	public static string reviewTitle;
	public static string reviewMessage;
	public static string webViewURL;
	public static bool webViewOpen = false;
	public static string emailAddress;
	public static string emailSubject;
	public static string emailBody;
	public static string emailAttachment;

	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("Progress dialog: " + title + " " + message);
		progressDialogTitle = title;
		progressDialogMessage = message;
	}

	public static void hideProgressDialog()
	{
		Debug.Log("Progress dialog hidden");
		progressDialogTitle = null;
		progressDialogMessage = null;
	}

	/// <summary>
	/// The plug-in shows its review prompt only after the given launches and hours. This stub
	/// records the title and message at once and ignores the counts and isTest.
	/// </summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest)
	{
		Debug.Log("Review prompt: " + title + " (after " + launchesUntilPrompt + " launches)");
		reviewTitle = title;
		reviewMessage = message;
	}

	public static void showWebView(string url)
	{
		Debug.Log("Web view: " + url);
		webViewURL = url;
		webViewOpen = true;
	}

	public static void inlineWebViewClose()
	{
		Debug.Log("Web view closed");
		webViewOpen = false;
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Debug.Log("Email composer: " + subject + " " + attachmentFilePath);
		emailAddress = toAddress;
		emailSubject = subject;
		emailBody = text;
		emailAttachment = attachmentFilePath;
	}

	public static void Reset()
	{
		progressDialogTitle = null;
		progressDialogMessage = null;
		reviewTitle = null;
		reviewMessage = null;
		webViewURL = null;
		webViewOpen = false;
		emailAddress = null;
		emailSubject = null;
		emailBody = null;
		emailAttachment = null;
	}
}
