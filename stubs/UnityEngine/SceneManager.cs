// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scenes by build index, built by the
// host's registered builders. LoadScene ends the frame, destroys the scene objects not kept by
// DontDestroyOnLoad, then builds the new scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static int pending = -1;

		// Loads at the end of the current frame.
		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

		internal static void LoadNow(int index)
		{
			Action build;
			if (!builders.TryGetValue(index, out build))
			{
				Debug.Write("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				StandIn.Errors++;
				return;
			}
			foreach (GameObject go in PlayerLoop.objects.ToArray())
				if (!go.destroyed && !go.isPrefab && go.tr.parentT == null && !go.keep) PlayerLoop.DestroyNow(go);
			PlayerLoop.Build(build);
		}
	}
}
