/*
 * Stores and restores arrays of strings as one text line per element in the app's persistent data
 * folder, so loadFile reads back what saveFile wrote, in the same order.
 */
using System.IO;
using UnityEngine;

public class IOscript : MonoBehaviour {
	public static void saveFile(string filename, string[] dat) {
		string path = Application.persistentDataPath + "/" + filename;
		if (File.Exists(path))
			File.Delete(path);
		StreamWriter sw = new StreamWriter(path);
		for(int i = 0; i < dat.Length; i++)
			sw.WriteLine(dat[i]);
		sw.Close();
	}

	public static void loadFile(string filename, ref string[] dat) {
		string path = Application.persistentDataPath + "/" + filename;
		if (!File.Exists(path)) {
			Debug.Log("Std IOscript : file not found. " + path);
			return;
		}
		StreamReader sr = new StreamReader(path);
		int count = 0;
		while (sr.Peek()>-1) {
			// dat needs a slot for every stored line; any slots left unread keep their old values.
			dat[count] = sr.ReadLine();
			count++;
		}
		sr.Close();
	}
}
