/*
 * Builds a caption from the saved score at Start, and FacebookShare opens the Facebook feed dialog
 * in the browser with the app ID, link, picture and text fields as query parameters. Caption is
 * set only in Start.
 */
using UnityEngine;

public class Fbshare : MonoBehaviour
{
	private string Caption; // required field
	private string AppID = "YOUR_FACEBOOK_APP_ID";// required field
	private string Link = "https://play.google.com/store/apps/details?id=com.Supercat.Supercat";// required field
	private string Picture = "http://www.directe.cat/imatges/noticies/supercat-cartell1.jpg"; // optional field
	private string Name = "Supercat";// optional field
	private string Description = "El Supercat et necessita! Repta als teus amics per aconseguir la independencia.";// optional field
	private int finalScore;
	private float score;

	void Start ()
	{
		finalScore = PlayerPrefs.GetInt ("Player Score");
		score = finalScore + 200;
		Caption = "He aconseguit " + (score/100).ToString () + " milions de vots amb el Supercat! Et veus capaç de millorar-ho?";

	}

	public void FacebookShare ()
	{
		Application.OpenURL ("https://www.facebook.com/dialog/feed?" + "app_id=" + AppID + "&link=" + Link + "&picture=" + Picture + "&name=" + 
			SpaceHere (Name) + "&caption=" + SpaceHere (Caption) + "&description=" + SpaceHere (Description) + "&redirect_uri=https://facebook.com/");
	}

	/// <summary>
	/// Only spaces become %20; no other character is escaped.
	/// </summary>
	private string SpaceHere (string val)
	{
		return val.Replace (" ", "%20");
	}
}
