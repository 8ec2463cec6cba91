/*
 * Unity component exposing one public, parameterless method, a signature that Unity's inspector
 * can bind to a button click event.
 */
using UnityEngine;
public class FaceBookShareButton : MonoBehaviour {

	public void ShareInFaceBook() {
		}
}
