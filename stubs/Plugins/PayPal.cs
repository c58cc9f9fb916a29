// Stand-in for PayPal.Forms (billing): Init keeps the configuration, and no PayPal service runs, so
// there is no manager (Manager stays null) and nothing is ever paid.
using Android.Content;
using PayPal.Forms.Abstractions;

namespace PayPal.Forms.Abstractions
{
    public enum PayPalEnvironment { Production }

    public enum ShippingAddressOption { Both }

    public class PayPalConfiguration
    {
        public PayPalConfiguration(PayPalEnvironment environment, string clientId)
        {
            Environment = environment;
            ClientId = clientId;
        }

        public PayPalEnvironment Environment { get; }
        public string ClientId { get; }
        public bool AcceptCreditCards { get; set; }
        public string MerchantName { get; set; }
        public string MerchantPrivacyPolicyUri { get; set; }
        public string MerchantUserAgreementUri { get; set; }
        public ShippingAddressOption ShippingAddressOption { get; set; }
        public string Language { get; set; }
        public string PhoneCountryCode { get; set; }
    }
}

namespace PayPal.Forms
{
    public static class CrossPayPalManager
    {
        internal static PayPalConfiguration Configuration { get; private set; }
        public static void Init(PayPalConfiguration config, Context context) { Configuration = config; }
    }

    public class PayPalManagerImplementation
    {
        /// <summary>Always null: no PayPal service runs, so no payment is taken or answered.</summary>
        public static PayPalManagerImplementation Manager { get; }

        PayPalManagerImplementation() { }
        public void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data) { }
        public void Destroy() { }
    }
}
