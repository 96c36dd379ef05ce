/*
 * On web player builds only, compares the page address with a fixed list of host prefixes; if none
 * match, it sends the browser's top page to a fixed site and destroys this object. Other platforms
 * skip the check entirely.
 */
using UnityEngine;

[System.Serializable]
public class sitelock : MonoBehaviour {
	// Use this for initialization
	public virtual void  Start () {
		bool flag;
		flag = true;
		if(Application.platform == RuntimePlatform.WindowsWebPlayer
			|| Application.platform == RuntimePlatform.OSXWebPlayer){
			string absoluteURL;
			absoluteURL = Application.absoluteURL;
			// Each test takes only as many leading characters as the prefix has and compares them
			// ignoring case, so any path after a listed host still matches.
			if(string.Compare(absoluteURL.Substring ( 0, 25 ), "http://www.studio.example", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 21 ), "http://studio.example", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 23 ), "http://www.gamejolt.com", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 19 ), "http://gamejolt.com", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 22 ), "http://www.wooglie.com", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 18 ), "http://wooglie.com", true) == 0)
			{
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 23 ), "http://www.facebook.com", true) == 0){
				flag = false;
			}
			else if(string.Compare(absoluteURL.Substring ( 0, 19 ), "http://facebook.com", true) == 0)
			{
				flag = false;
			}
			// flag starts true, and only a matching prefix clears it.
			if(flag)
			{
				Application.ExternalEval("top.location.href=\"http://www.studio.example\";");
				Destroy(gameObject);
			}
		}
	}
}
