// Stand-in for the Blur image effect of Unity's Standard Assets: a renderer effect is not rebuilt;
// it keeps the value the scripts set.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.MonoBehaviour
    {
        public float iterations;
    }
}
