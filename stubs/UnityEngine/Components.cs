// Stand-in for Unity's built-in components and assets (rendering, audio, animation, physics bodies, camera,
// terrain): they only hold the state game scripts set and read; nothing is drawn, heard or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Component
	{
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2, TextureFormat.RGBA32, false)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public Vector2 texelSize => new Vector2(1f / width, 1f / height);

		internal void SetSize(int w, int h)
		{
			width = w;
			height = h;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		// In pixels from the rect's corner, as Unity reports it.
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			return s;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Play only marks the source as playing; it keeps playing until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	// Records which clip plays; a clip keeps playing until Stop or another Play.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		string last;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState { name = name };
					states[name] = s;
				}
				return s;
			}
		}

		public bool isPlaying => playing != null;

		public bool IsPlaying(string name) => playing == name;

		public bool Play()
		{
			playing = last ?? "default";
			return true;
		}

		public bool Play(string name)
		{
			playing = last = name;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
		// The first enabled camera, on an object active in the hierarchy, tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		public static Terrain activeTerrain
		{
			get
			{
				foreach (Terrain t in FindObjectsOfType<Terrain>())
				{
					if (t.enabled)
					{
						return t;
					}
				}
				return null;
			}
		}
	}

	// Alphamaps are indexed [y, x, layer] as in Unity.
	public class TerrainData : Object
	{
		public Vector3 size;
		float[,,] map;

		public int alphamapWidth => map == null ? 0 : map.GetLength(1);
		public int alphamapHeight => map == null ? 0 : map.GetLength(0);
		public int alphamapLayers => map == null ? 0 : map.GetLength(2);

		public void SetAlphamaps(int x, int y, float[,,] values)
		{
			int h = values.GetLength(0), w = values.GetLength(1), layers = values.GetLength(2);
			if (map == null || (x == 0 && y == 0 && h >= alphamapHeight && w >= alphamapWidth))
			{
				map = new float[y + h, x + w, layers];
			}
			for (int j = 0; j < h && y + j < alphamapHeight; j++)
			{
				for (int i = 0; i < w && x + i < alphamapWidth; i++)
				{
					for (int l = 0; l < layers && l < alphamapLayers; l++)
					{
						map[y + j, x + i, l] = values[j, i, l];
					}
				}
			}
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			if (map == null)
			{
				return new float[height, width, 0];
			}
			if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > alphamapWidth || y + height > alphamapHeight)
			{
				throw new System.ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
			}
			float[,,] result = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++)
			{
				for (int i = 0; i < width; i++)
				{
					for (int l = 0; l < alphamapLayers; l++)
					{
						result[j, i, l] = map[y + j, x + i, l];
					}
				}
			}
			return result;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Nothing from this namespace is used; the type only lets `using UnityEngine.SocialPlatforms;` compile.
	internal class SocialPlatformsNamespace
	{
	}
}
