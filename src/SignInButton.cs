/*
 * Wires a button that signs the user in, showing a loading screen while authentication is pending
 * and disabling the button once signed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignInButton : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingScreen;

    private ButtonToggle buttonToggle;

    private bool canClick = true;

    void Start()
    {
        buttonToggle = GetComponent<ButtonToggle>();

        // The user is already signed in, so the button starts disabled.
        if (Social.localUser.authenticated)
        {
            Disable();
        }

        GetComponentInChildren<Button>().onClick.AddListener(SignIn);
    }

    private void SignIn()
    {
        if (Social.localUser.authenticated || !canClick)
        {
            return;
        }
        // Blocks repeat taps until the callback runs; the loading screen is hidden whether or not
        // sign-in succeeded.
        canClick = false;
        loadingScreen.SetActive(true);

        Social.localUser.Authenticate(success =>
        {
            loadingScreen.SetActive(false);
            if (success)
            {
                Disable();
            }
            canClick = true;
        });
    }

    private void Disable()
    {
        // Turns off each child ButtonAnimation, then calls ButtonToggle.Disable; buttonToggle is
        // assigned in Start, so this must not run before Start.
        ButtonAnimation[] buttons = GetComponentsInChildren<ButtonAnimation>();

        foreach (ButtonAnimation button in buttons)
        {
            button.enabled = false;
        }

        buttonToggle.Disable();
    }
}
