// Stand-in for the Unity engine (UnityEngine): namespaces the first commit's files import.
namespace UnityEngine { }
