// Stand-in for the Etcetera Android plugin: the email composer logs the email it would open.
using UnityEngine;

public class EtceteraAndroid
{
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("EtceteraAndroid email to '" + toAddress + "' subject '" + subject + "' body '" + text + "' html " + isHTML);
	}
}
