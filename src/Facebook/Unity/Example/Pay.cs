/*
 * Example menu: each GUI pass edits a product string, and pressing the button sends that product
 * to the canvas pay call.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;


    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            // Requests quantity 1 with the "purchaseitem" action, passes null for the other five
            // arguments, and routes the response to the shared HandleResult.
            FB.Canvas.Pay(
                this.payProduct,
                "purchaseitem",
                1,
                null,
                null,
                null,
                null,
                null,
                this.HandleResult);
        }
    }
}
