/*
 * Builds tweet text from the saved score, share link and hashtags at Start. ShareToTwitter then
 * opens the web tweet-intent address with the text and language URL-escaped.
 */
using UnityEngine;


public class openTwitter : MonoBehaviour
{

		// Twitter address to send tweets to
		const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";

		// Default language
		const string TWEET_LANGUAGE = "en";

		private int finalScore;
		private float score;
		private string Caption;
		private string Link = "https://play.google.com/store/apps/details?id=com.Supercat.Supercat";
		void Start ()
		{
				finalScore = PlayerPrefs.GetInt ("Player Score");
				score = finalScore + 200;
				// This is float division, so a score of 0 reads 2 and 150 reads 3.5.
				Caption = "He aconseguit " + (score / 100) + " milions de vots amb el Supercat! Et veus capaç de millorar-ho? " + Link + " #supercat #independencia";
		}

		void Update ()
		{
		}

		public void ShareToTwitter ()
		{

				Application.OpenURL (TWITTER_ADDRESS + "?text=" + WWW.EscapeURL (Caption) + "&lang=" + WWW.EscapeURL (TWEET_LANGUAGE));
		}
}
