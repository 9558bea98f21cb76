/*
 * Passes the given URL string to Application.OpenURL.
 */
using UnityEngine;

public class LinkClicker : MonoBehaviour
{
    public void Click(string URL)
    {
        Application.OpenURL(URL);
    }
}
