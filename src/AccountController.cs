/*
 * Shows or hides every object in userInterfaces each frame by sign-in state: with forLogIn set
 * they show only while signed out, otherwise only while signed in.
 */
using UnityEngine;

public class AccountController : MonoBehaviour
{
    public GameObject[] userInterfaces;
    public bool forLogIn;

    void Update()
    {
        if (Social.localUser.authenticated && forLogIn
        || !Social.localUser.authenticated && !forLogIn)
        {
            for (int i = 0; i < userInterfaces.Length;i++)
            {
                userInterfaces[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < userInterfaces.Length;i++)
            {
                userInterfaces[i].SetActive(true);
            }
        }
    }
}
