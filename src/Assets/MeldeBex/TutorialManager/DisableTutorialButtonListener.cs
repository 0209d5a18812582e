/*
 * Public parameterless method for a UI button that turns tutorials off through TutorialMaster.
 */
using System;
using Assets.MeldeBex.Services;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.TutorialManager
{
    class DisableTutorialButtonListener :MonoBehaviour
    {
        public void DisableTutorial()
        {
            TutorialMaster.SetTutorialDisabled(true);
        }
    }
}
