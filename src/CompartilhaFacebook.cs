/*
 * Shares a screenshot to Facebook from a button that is shown only while a Facebook session is
 * valid. Compartilha hides the button and runs the Salva coroutine. Salva captures the screen,
 * waits frame by frame for the file to appear, then posts its bytes. The completion handler logs
 * any error or hides the button again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Prime31;

public class CompartilhaFacebook : MonoBehaviour {

	public static string screenshotFilename = "Screenshot.png";

	void Start()
    {
        if (!FacebookCombo.isSessionValid())
            transform.localScale = Vector3.zero;

		// Random.Range with ints excludes 3000, so names run from "Screenshot.png0" to
		// "Screenshot.png2999", with the number placed after the extension.
		screenshotFilename = "Screenshot.png" + Random.Range(0, 3000).ToString();
    }
	
   public void Compartilha()
    {
		transform.localScale = Vector3.zero;

        StartCoroutine("Salva");
    }


    IEnumerator Salva()
    {
        
        Application.CaptureScreenshot(screenshotFilename);
	
		var pathToImage = Application.persistentDataPath + "/" + screenshotFilename;
        while( !File.Exists( pathToImage ) )
			yield return null;
		
		if( !File.Exists( pathToImage ) )
		{
			Debug.LogError( "there is no screenshot avaialable at path: " + pathToImage );
		}
		else
		{
			var bytes = File.ReadAllBytes( pathToImage );
			Facebook.instance.postImage( bytes, string.Empty, completionHandler );
		}
    }

    

    void completionHandler(string error, object result)
    {
		if (error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			transform.localScale = Vector3.zero;

		}
	}
	
}
