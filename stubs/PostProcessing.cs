// Stand-in for Unity's post-processing package (UnityEngine.Rendering.PostProcessing): a volume
// keeps its weight and profile; nothing is rendered.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessProfile : ScriptableObject { }

    public class PostProcessVolume : MonoBehaviour
    {
        public float weight = 1;
        public PostProcessProfile profile;
    }
}
