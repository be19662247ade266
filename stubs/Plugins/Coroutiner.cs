// Stand-in for the Coroutiner plugin script: runs coroutines for code that is not a MonoBehaviour.
using System.Collections;
using UnityEngine;

public static class Coroutiner
{
	private class Runner : MonoBehaviour { }

	private static Runner sRunner;

	public static Coroutine StartCoroutine(IEnumerator routine)
	{
		if (sRunner == null)
		{
			GameObject go = new GameObject("Coroutiner");
			Object.DontDestroyOnLoad(go);
			sRunner = go.AddComponent<Runner>();
		}
		return sRunner.StartCoroutine(routine);
	}
}
