/*
 * Runs a cross-promotion banner on a UI Image. On enable it downloads a settings file listing
 * package ids, one per line, from a 3D or 2D path. It then downloads one icon per package into a
 * static sprite list, leaving out ApplicationPackage. Once loaded, verifyTextures runs every 3
 * seconds to cycle the Image through the sprites and report each package's first impression.
 * onClick reports a click and opens the store page for the package shown. The static lists outlive
 * the instance, so later enables skip the downloads and start cycling at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace TorteTo{
	public class CustomCrossPromo : MonoBehaviour {
		private static string platform;
		private string url;
		private static List<string> packages;
		private static List<CustomSprite> promotionalSprites;
		/// <summary>
		/// -1 means nothing has been shown yet. verifyTextures increments before indexing, so the
		/// first tick shows index 0.
		/// </summary>
		private int currentPromotionIndex = -1;
		private static bool haltEverything = false;

		public string ApplicationPackage;
		public bool is3DGame = false;
		/// <summary>
		/// Recreated on each enable, so impressions are reported once per package per enable.
		/// </summary>
		private List<string> packageCheck;

		IEnumerator makeTextures() {
			int i = 0;
			while (i < packages.Count) {
				
				if (is3DGame) {
					url = "http://promo.example/cupcakemania/CrossPromotion/"+ platform + "/icons/" + packages[i] + ".png";
				} else {
					url = "http://promo.example/cupcakemania/CrossPromotion/2D/"+ platform + "/icons/" + packages[i] + ".png";
				}
				log (url);
				Texture2D tex = new Texture2D (4, 4, TextureFormat.Alpha8, false);
				WWW www = new WWW (url);
				yield return www;

				if (www.error != null) {
					Debug.Log ("Error .. " + www.error);
					// Sets the flag but keeps looping, so a failed icon drops only that package.
					haltEverything = true;
				} else {
					log ("Done.." + tex.texelSize);

					if (tex != null) {
						// Resizes the 4x4 placeholder to the downloaded image's dimensions.
						www.LoadImageIntoTexture (tex);
						// Excludes this app's own icon, so the sprite count can be lower than the
						// package count.
						if (!ApplicationPackage.Equals (packages [i])) {
							promotionalSprites.Add (new CustomSprite (tex, packages [i]));
						}
					}
				}
				www.Dispose ();
				i++;
			}
			Debug.Log ("Promotions" + promotionalSprites.Count);
			log("Packages::"+packages.Count);
			// Cycling begins 3 seconds after the last download and repeats every 3 seconds.
			InvokeRepeating ("verifyTextures", 3, 3);
		}

		private IEnumerator start(){
			Debug.Log ("CustomCrossPromoStarted..");
			platform = "Android";
			if (promotionalSprites == null) {
				promotionalSprites = new List<CustomSprite>(); 
			}
			packageCheck = new List<string> ();
			// Sprites left from an earlier enable mean no downloads happen.
			if (promotionalSprites.Count == 0) {
				string URL;
				if (is3DGame) {
					URL = "http://promo.example/cupcakemania/CrossPromotion/"+platform+"/Settings/crossPromo.txt";
				} else {
					URL = "http://promo.example/cupcakemania/CrossPromotion/2D/"+platform+"/Settings/crossPromo.txt";
				}

				WWW w = new WWW (URL);
				yield return w;
				if (w.error != null) {
					Debug.Log ("Error .. " + w.error);
					haltEverything = true;
				} else {
					// Splitting "a\r\nb\n" with RemoveEmptyEntries yields ["a","b"], so Windows
					// and Unix line endings both work.
					packages = new List<string> (w.text.Split (new[]{ "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
					// An empty file never schedules verifyTextures.
					if (packages.Count > 0) {
						StartCoroutine (makeTextures ());
					}
				}
				w.Dispose ();
			} else {
				InvokeRepeating ("verifyTextures", 3, 3);
			}
		}

		void OnEnable(){
			StartCoroutine (start ());
		}

		void OnDisable(){
			CancelInvoke ("verifyTextures");
		}

		void verifyTextures(){
			try{
				// Wraps the index: with 3 sprites the sequence is 0,1,2,0. With none, the index
				// becomes 0, the lookup throws, and the outer catch logs it.
				if (currentPromotionIndex >= promotionalSprites.Count - 1) {
					currentPromotionIndex = -1;

				}
				currentPromotionIndex++;
				log (currentPromotionIndex+string.Empty);
				GetComponent<Image> ().color = 	new Color(1f,1f,1f,1f);
				GetComponent<Image>().sprite = promotionalSprites [currentPromotionIndex]._sprite;
				log ("verifyTextures "+ currentPromotionIndex + " SIZE"+promotionalSprites.Count);
				try{
					StartCoroutine(updateImpressionsCounter());
				}catch(Exception e){}
			}catch(Exception e){
				Debug.Log ("Error in verifyTextures:"+e);
			}
		}

		void log(string msg){
		}

		public void onClick(){
			// Nothing is shown before the first tick, so there is no store page to open.
			if (currentPromotionIndex < 0) {
				return;
			}
			try{
				StartCoroutine(updateClickCounter());
			}catch(Exception e){}
			// The click request runs in its own coroutine; the store page opens without waiting
			// for it.
			Application.OpenURL("http://play.google.com/store/apps/details?id="+promotionalSprites[currentPromotionIndex]._package );
			try{
			}catch(Exception e){}
		}

		IEnumerator updateClickCounter(){
			// Runs synchronously up to the first yield, so the URL uses the index current at click
			// time.
			string URL = "http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+ promotionalSprites[currentPromotionIndex]._package+"&click=1&impression=0";
			log(URL);
			WWW w = new WWW (URL);
			yield return w;
			w.Dispose ();
		}

		IEnumerator updateImpressionsCounter(){

			if (!packageCheck.Contains (promotionalSprites[currentPromotionIndex]._package)) {
				string URL = "http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+ promotionalSprites[currentPromotionIndex]._package+"&click=0&impression=1";
				log (URL);
				WWW w = new WWW (URL);
				// Recorded before the yield, so a tick during a pending request cannot resend it.
				packageCheck.Add (promotionalSprites [currentPromotionIndex]._package);
				yield return w;
				w.Dispose ();
			}
		}


	}

	/// <summary>
	/// Pairs each icon sprite with its package id, which click and impression reporting read.
	/// </summary>
	internal class CustomSprite {
		public Sprite _sprite;
		public string _package;

		public CustomSprite(Texture2D tex, string package){
			// Covers the whole texture, with the pivot at its center.
			_sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			_package = package;
		}
	}
}
