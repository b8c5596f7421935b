/*
 * On start, deletes all local PlayerPrefs, sends a request to delete the current user's server
 * account, logs whether the request succeeded, and then quits the application. Quit runs whether
 * or not the deletion succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Selrolor.Belvinia;
using System.Collections;
using Selrolor.Belvinia.Services;
using System.Collections.Generic;
using Selrolor.WelnoNex;
using BelviniaServices = Selrolor.Belvinia.Services.Registry;


public class DebugProfileEraser : MonoBehaviour
{
    IEnumerator Start()
    {
        PlayerPrefs.DeleteAll();

        var accountId = UserDataManager.Instance.ProfileManager.UserProfile.AccountId;
        Debug.Log("AccountId: " + accountId);
        var request = BelviniaServices.AccountRequestFactory.PrepareDeleteAccountRequest(accountId);
        yield return request.Send();
        Debug.Log("Result: " + request.IsSuccessful);

        Application.Quit();
    }
}
