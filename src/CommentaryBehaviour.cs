/*
 * Unity component that holds one free-text commentary string on a GameObject.
 */
using UnityEngine;

public class CommentaryBehaviour : MonoBehaviour
{
	public string commentary;
}
