/*
 * Keeps one persistent instance that, on Android, loads each name in region_name from the
 * Tutorial1/Region asset folder through WWW and caches the bytes by name. A second instance
 * destroys its own GameObject, so Instance stays on the first. GetFileData restarts the pass and
 * returns whatever the cache holds.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LoadWWWFile : MonoBehaviour
{
	private static LoadWWWFile _instance;
	private byte[] file_data;
	private string file_name;	
	public string[] region_name;
	public Dictionary<string,byte[]> tutorial_region_data= new Dictionary<string, byte[]>();
	
	public static LoadWWWFile Instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake ()
	{
		if (_instance != null)
		{
			Destroy (gameObject);
		}
		else
		{
			_instance = this;
			DontDestroyOnLoad (this);
		}
	}
	
	IEnumerator LoadFile ()
	{
		int i = 0;
		// The jar:file URL with the ! separator points inside the APK archive, and the literal 1
		// is appended as text.
		string path_name = "jar:file://" + Application.dataPath + "!/assets/" + "Tutorial" + 1 + "/Region/";
		while(i < region_name.Length)
		{
			string _file_name = region_name[i];
			string file_path = path_name + _file_name;
			
			string[] _sub_name = file_path.Split('/');
						
			WWW www = new WWW (file_path);
			
			yield return www;
			
			// A name loaded before (GetFileData loads again) takes the new bytes.
			tutorial_region_data[_file_name] = www.bytes;
			www.Dispose();
			i++;
		}
	}

	public byte[] GetFileData(string _fileName)
	{
		file_name = _fileName;
		StartCoroutine (LoadFile ());		
		// StartCoroutine runs only up to the first yield, so this lookup sees bytes from an
		// earlier pass, or null if the name was never loaded.
		tutorial_region_data.TryGetValue(_fileName, out file_data);
		return file_data;
	}
	
	public byte[] ReadFileData()
	{
		return file_data;
	}
	
	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			StartCoroutine (LoadFile ());
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
