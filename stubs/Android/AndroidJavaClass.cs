// Stand-in for Unity's AndroidJavaClass (a Java class seen from C#): its calls go to the static stand-in registered with AndroidJavaObject.Register.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
