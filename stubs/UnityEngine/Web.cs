// Stand-in for Unity's WWW downloads and Application.OpenURL. There is no network: a request reads the file
// UNITY_WWW_ROOT/<host>/<path> (query string dropped) and logs one "WWW GET <url>" line; OpenURL only logs.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// The download finishes inside the constructor; yielding it resumes the coroutine next frame.
	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone => true;
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

		public WWW(string url)
		{
			this.url = url;
			Console.WriteLine("WWW GET " + url);
			string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
			if (string.IsNullOrEmpty(root))
			{
				error = "no network";
				return;
			}
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				error = "malformed URL";
				return;
			}
			string file = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			if (!File.Exists(file))
			{
				error = "404 Not Found";
				return;
			}
			bytes = File.ReadAllBytes(file);
		}

		// Sets the texture to the PNG's size (read from its IHDR chunk); other data gives Unity's 8x8 "?" image.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			if (b != null && b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				tex.SetSize(BigEndian(b, 16), BigEndian(b, 20));
			}
			else
			{
				tex.SetSize(8, 8);
			}
		}

		static int BigEndian(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}

		public void Dispose()
		{
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}
}
