/*
 * Test driver that waits one frame, opens three test dialogs one second apart, and then calls
 * CloseDialogsInFront for the first one, which closes the other two and brings it back to the
 * front.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Controllers
{
    public class DialogControllerDebugger : MonoBehaviour
    {
        public DialogController DialogController;

        public IEnumerator Start()
        {
            // Waits a frame so the controller's Start has run and its collections exist.
            yield return null;

            DialogController.OpenDialog<TestDialog1>();
            yield return new WaitForSeconds(1);

            DialogController.OpenDialog<TestDialog2>();
            yield return new WaitForSeconds(1);

            DialogController.OpenDialog<TestDialog3>();
            yield return new WaitForSeconds(1);

            DialogController.CloseDialogsInFront(typeof(TestDialog1), true);
        }
    }

    public class TestDialog1 : ADialog
    {
    }

    public class TestDialog2 : ADialog
    {
    }

    public class TestDialog3 : ADialog
    {
    }
}
