/*
 * Runs character creation. Character buttons report a code through SetSelectedCharacter, which
 * highlights the matching button, and deciding opens the confirm dialog, whose Yes calls
 * OnClickStart. OnClickStart checks the name and calls CreateCharacterAsync. On success, Relogin
 * logs in again and loads the session token and the user, character and equipment info into
 * WebAPIManager. CheckUnlockedHoles then registers the unlocked hole list and notifies the
 * CharacterSelectController object. Each request is started through StartTask, with the method
 * that started it passed as the second argument.
 */
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelect : MonoBehaviour
{
    [SerializeField]
    private UILabel errorLabel;
    [SerializeField]
    private UIInput usernameInput;
    [SerializeField]
    private List<CharacterSelectButton> characterSelectOptions;
    [SerializeField]
    private CharacterSelectConfirmDialog confirmDialog;

    /// <summary>
    /// Holds -1 when nothing is chosen; otherwise a masterCharacterCode that is also cast to
    /// GENDER.
    /// </summary>
    private int selectedCharacter = -1;
    private GameObject controller;

    private void Awake()
    {
        // Looked up by name once; if no object has that name the field stays null.
        controller = GameObject.Find("CharacterSelectController");
        // Subscribed once here, so each confirmed Yes leads to one creation attempt.
        confirmDialog.onClickYes += this.OnClickStart;
    }

    private void OnSelectDecide()
    {
        if (selectedCharacter == -1)
        {
            this.errorLabel.text = TextManager.GetString("ERROR_NO_CHARACTER_SELECTED");
        }
        else
        {
            // The character code is cast straight to GENDER, so codes must match the enum values;
            // a code matching neither MALE nor FEMALE opens the dialog with its previous text and
            // atlas.
            confirmDialog.Show((GENDER)this.selectedCharacter);
        }
    }

    private void OnClickStart()
    {
        var name = this.usernameInput.text.Trim();
        // Whitespace is trimmed first, so "   " becomes "" and is rejected, as is a name equal to
        // the input's placeholder text.
        if (string.IsNullOrEmpty(name) || name == usernameInput.defaultText)
        {
            this.errorLabel.text = TextManager.GetString("ERROR_EMPTY_NAME");
        }
        else
        {
            var webApiManager = WebAPIManager.GetInstance();
            var webApi = webApiManager.WebAPI;

            var task = webApi.Interface.CreateCharacterAsync(name, this.selectedCharacter).
                OnComplete(t =>
                {
                    // Only a completed task moves on to Relogin; otherwise nothing further happens
                    // here.
                    if (t.IsCompleted)
                    {
                        this.Relogin();
                    }
                });

            webApi.StartTask(task, this.OnClickStart);
        }
    }

    public void SetSelectedCharacter(int characterCode)
    {
        selectedCharacter = characterCode;
        SelectCharacter();
    }

    private void SelectCharacter()
    {
        foreach (var option in characterSelectOptions)
        {
            option.SetSelected(option.masterCharacterCode == selectedCharacter);
        }
    }

    private void Relogin()
    {
        var webApiManager = WebAPIManager.GetInstance();
        var webApi = webApiManager.WebAPI;

        var task = webApi.Interface.LoginLoginAsync(
            PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.LoginId),
            VersionLabel.version,
            PlayerPrefsManager.GetString(PlayerPrefsManager.AppKey.BaseLoginId),
            UserInfo.DeviceInfo)
            .OnComplete(t =>
            {
                if (t.IsCompleted)
                {
                    ((API)webApi.Interface).SessionToken = t.Result.Token;
                    // The session token is stored first, so later requests such as the hole list
                    // use the new session.
                    webApiManager.UserInfo = t.Result.UserInfo;
                    webApiManager.CharacterInfo = t.Result.CharacterInfo;
                    webApiManager.CharacterEquipmentInfo = t.Result.CharacterEquipmentInfo;
                    webApiManager.replayBattleDataCount = t.Result.ReplayBattleDataCount;
                    // The encounter check runs after the new user and character state has been
                    // stored.
                    ChallengerEncount.Instance.CheckEncount(ChallengerEncount.EncountCheckType.Login);
                    this.CheckUnlockedHoles();
                }
            });

        webApi.StartTask(task, this.Relogin);
    }

    private void CheckUnlockedHoles()
    {
        var webApiManager = WebAPIManager.GetInstance();

        // Without a login it returns early, so no hole list is registered and no created event is
        // sent.
        if (!webApiManager.IsLoggedIn())
        {
            Debug.Log("[MAIN] User is not logged in, all holes will be unlocked");
            return;
        }

        var webApi = webApiManager.WebAPI;
        var charaId = webApiManager.UserInfo.SelectedCharacterId;

        var task = webApi.Interface.UnlockedHoleListAsync(charaId)
        .OnComplete(t =>
        {
            if (t.IsCompleted)
            {
                Eagle.SharedObjectManager.Register(Hole.sharedKeyUnlockHoleList, t.Result.UnlockedHoles);
                // Sent by method name to the controller found in Awake; this completes the
                // creation flow.
                this.controller.SendMessage("SendCharacterCreatedEvent");
            }
        });

        webApi.StartTask(task, this.CheckUnlockedHoles);
    }

    private void SetRandomDefaultCharacterName()
    {
        // Fills the name field with a default name from the table for the selected code.
        usernameInput.text = DefaultCharacterNameTable.GetRandomDefaultCharacterName(selectedCharacter);
    }
}
