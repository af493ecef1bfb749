/*
 * Stand-in for the Java class net.quadato.screenshot.AddGallery (not the class): registering an
 * image copies it into the stand-in phone's gallery folder.
 */
using System.IO;
using UnityEngine;

namespace net.quadato.screenshot
{
	public class AddGallery
	{
		public static string galleryPath { get { return Path.Combine(Application.persistentDataPath, "gallery"); } }

		public static bool RegisterImage(string title, string path)
		{
			string copy = Path.Combine(galleryPath, title + Path.GetExtension(path));
			Directory.CreateDirectory(galleryPath);
			File.Copy(path, copy, true);
			return File.Exists(copy);
		}
	}
}
