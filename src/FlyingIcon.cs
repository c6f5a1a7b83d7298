/*
 * Unity component that only exposes a public sprite renderer reference for other code to use.
 */
using UnityEngine;

public class FlyingIcon : MonoBehaviour
{
    public SpriteRenderer image;
}
