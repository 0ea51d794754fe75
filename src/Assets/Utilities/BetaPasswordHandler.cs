/*
 * Gates a window behind a password checked by a web service: the submit button starts a coroutine
 * that posts an MD5 hash of the typed text and hides the window only when the reply is exactly
 * "true". A static flag keeps that success for the rest of the run, so instances created later
 * destroy themselves in Start.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class PRHandler : MonoBehaviour {

    public GameObject PRWindow;
    public InputField PassInput;
    public GameObject ErrorText;

    private static bool _AlreadyClearedPassword = false;

    void Start() {
        if (_AlreadyClearedPassword)
            Destroy(gameObject);
    }

    public void SubmitPRrequest() {
        StartCoroutine(_SubmitPRrequest(PassInput.text));
    }

    System.Collections.IEnumerator _SubmitPRrequest(string password) {
        WWWForm form = new WWWForm();

        form.AddField("PasswordHash", WebCallUtils.MD5Hash(password));
        form.AddField("Service", "PR_ACCESS");

        WWW serviceCall = new WWW("http://access.example/praccess/praccess.php", form);

        yield return serviceCall;

        // A transport error ends the coroutine with an exception before the window or error text
        // is touched.
        if (serviceCall.error != null) {
            throw new Exception("Unable to determine password");
        }

        print("Service call: " + serviceCall.text);

        if (serviceCall.text == "true") {
            PRWindow.SetActive(false);
            _AlreadyClearedPassword = true;
        }
        else {
            ErrorText.SetActive(true);
        }
    }
}
