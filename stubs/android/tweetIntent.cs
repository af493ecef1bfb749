/*
 * Stand-in for the Java class net.quadato.intent.tweetIntent (not the class): a share sheet stands
 * in, so the share text and the image's URL are logged and nothing is posted.
 */
using UnityEngine;

namespace net.quadato.intent
{
	public class tweetIntent
	{
		public static void tweet(string text, string imageUrl)
		{
			Host.Say("share", text + " " + imageUrl);
		}
	}
}
