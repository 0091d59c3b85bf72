// Stand-in for Unity's Post Processing Stack v1 (UnityEngine.PostProcessing): only the chromatic aberration
// switch the game toggles; no image effects run.
namespace UnityEngine.PostProcessing
{
	public class PostProcessingBehaviour : MonoBehaviour
	{
		public PostProcessingProfile profile = new PostProcessingProfile();
	}

	public class PostProcessingProfile : Object
	{
		public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
	}

	public class ChromaticAberrationModel
	{
		public bool enabled;
	}
}
