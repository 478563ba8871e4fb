// A stand-in for the Unity engine: placeholder
namespace UnityEngine { public class Object { } }
