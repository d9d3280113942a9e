/*
 * Gives the example menus an immediate-mode GUI frame. Each OnGUI pass draws the subclass's own
 * controls through GetGui, then a status line labelled with the concrete class name, then the last
 * response once there is one. HandleResult turns an SDK reply into those two strings and logs the
 * response.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    /// <summary>
    /// Base of the example menus: each draws its controls in GetGui, and the status line and last
    /// response are drawn below them.
    /// </summary>
    internal abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; } = "Ready";

        protected string LastResponse { get; set; } = string.Empty;

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        /// <summary>
        /// Checks null, then error, then cancelled, so a reply carrying both an error and a cancel
        /// flag reads as an error, and a null reply leaves Status as it was. For the reply
        /// {"error":"user is not logged in"}, LastResponse becomes "Error Response: user is not
        /// logged in".
        /// </summary>
        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                this.LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                this.Status = "Error - Check log for details";
                this.LastResponse = "Error Response: " + result.Error;
            }
            else if (result.Cancelled)
            {
                this.Status = "Cancelled - Check log for details";
                this.LastResponse = "Cancelled Response: " + result.RawResult;
            }
            else
            {
                this.Status = "Success - Check log for details";
                this.LastResponse = "Success Response: " + result.RawResult;
            }

            LogView.AddLog(this.LastResponse);
        }

        void OnGUI()
        {
            this.GetGui();
            GUILayout.Label(this.GetType().Name + " status: " + this.Status);
            // LastResponse starts empty, so this label appears only after the first HandleResult.
            if (this.LastResponse.Length > 0)
            {
                GUILayout.Label(this.LastResponse);
            }
        }
    }
}
