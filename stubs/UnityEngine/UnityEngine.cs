// Stand-in for the Unity engine: only the members the game scripts call.
namespace UnityEngine { }
