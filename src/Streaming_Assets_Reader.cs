/*
 * Loads text from a path through WWW inside a coroutine and passes it to onComplete. On error, str
 * keeps its previous value, which is null on the first load, and onComplete still runs.
 */
using UnityEngine;
using System.Collections;

public class Streaming_Assets_Reader : MonoBehaviour
{
	public delegate void StrDelegate(string str);
	public StrDelegate onComplete;
	public void Load(string path)
	{
		StartCoroutine(LoadCsv(path));
	}

	public string str { get; set; }

    #region 加载Csv

    private IEnumerator LoadCsv(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        if (www.error == null)
        {
            str = www.text;
        }
        www.Dispose();
		onComplete(str);
	}

    #endregion
}
