/*
 * Starts an asynchronous load of the "Game" scene when the object starts, then each frame shows
 * that operation's progress on a serialized label.
 */
using System.Collections;
using UnityEngine;

public class LoadBar : Singleton<LoadBar>
{
	private IEnumerator IELoadGameScene(string name)
	{
		load = Application.LoadLevelAsync(name);
		// Polls the global loading flag rather than this operation's own completion.
		while (Application.isLoadingLevel)
		{
			yield return null;
		}
		Debug.Log("load scene ok");
		yield break;
	}

	private void LoadGameScene(string name)
	{
		base.StartCoroutine(this.IELoadGameScene(name));
	}

	private void Start()
	{
		this.LoadGameScene("Game");
	}

	private void Update()
	{
		// load is already set here, because the coroutine runs synchronously up to its first yield
		// inside Start, before the first Update.
		this.progress = this.load.progress;
		this.hl.setTxt(this.progress);
	}

	public LoadBar()
	{
	}

	private AsyncOperation load;

	private float progress;

	[SerializeField]
	private MirebexLabel hl;
}
