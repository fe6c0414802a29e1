/*
 * Defines one shared string constant for other code to reference.
 */
namespace ADXAddIn8x8.VMMS.API
{
    public class VMMSErrorMessages
    {
        /// <summary>
        /// Const values are compiled into callers, so rebuild dependent assemblies after changing.
        /// </summary>
        public const string SUBSCRIPTION_PENDING = "subscription.provisioned.but.not.configured";
    }
}
