// Stand-in for the post-processing stack's helper, written from its one caller, MaterialFactory.Dispose.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
