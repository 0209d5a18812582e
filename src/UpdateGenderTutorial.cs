/*
 * Button handlers that record the chosen gender as a TutorialGenderAction saved to disk.
 */
using System;
using Assets.MeldeBex.Services;
using com.jalvaria.core.entities.principal.player;
using UnityEngine;
using Object = System.Object;
using com.jalvaria.core.dto.app.action;

public class UpdateGenderTutorial : MonoBehaviour
{
    public void SetGenderToMale()
    {
        UpdateGender(Sex.MALE);
    }

    public void SetGenderToFemale()
    {
        UpdateGender(Sex.FEMALE);
    }

    /// <summary>
    /// Fills the common action fields before setting gender, then only persists the action locally;
    /// no request is sent here.
    /// </summary>
    private void UpdateGender(Sex sex)
    {
        TutorialGenderAction tutorialGenderAction = new TutorialGenderAction();
        ActionService.FillCommonFieldsInAction(tutorialGenderAction);
        tutorialGenderAction.gender = sex;
        PersistencyService.SaveAbstractAppActionToHardDisk(tutorialGenderAction);
    }
}
