/*
 * Turns dotted response identifiers into text values from VmmsResponseKeys, falling back to the
 * generic error value when an identifier is unknown. The nested Keys class holds the identifiers,
 * the private dictionary pairs each one with its VmmsResponseKeys member, and GetText is the
 * single lookup path callers use. The table is built once, when the class is first used, and is
 * only read afterwards.
 */
using System.Collections.Generic;

namespace TextResources
{
    public static class VmmsResponseKeyToText
    {
        /// <summary>
        /// Each entry pairs a Keys constant with the VmmsResponseKeys member of the same name. The
        /// collection initializer calls Add, so a repeated key would throw while the class
        /// initializes and make every later use of the class fail. A new identifier needs both a
        /// Keys constant and an entry here, or GetText will return the generic error value for it.
        /// </summary>
        private static Dictionary<string, string> _vmmsResponseKeyMapping = new Dictionary<string, string>
        {
            {Keys.GenericError,VmmsResponseKeys.GenericError},
            {Keys.NoNetworkConnection,VmmsResponseKeys.NoNetworkConnection},
            {Keys.CloudflareRedirectFail,VmmsResponseKeys.CloudflareRedirectFail},
            {Keys.GatewayAuthFail,VmmsResponseKeys.GatewayAuthFail},
            {Keys.InternalServerError,VmmsResponseKeys.InternalServerError},
            {Keys.PartitionExhausted,VmmsResponseKeys.PartitionExhausted},
            {Keys.VidyoUnavailable,VmmsResponseKeys.VidyoUnavailable},
            {Keys.VoappUnavailable,VmmsResponseKeys.VoappUnavailable},
            {Keys.UcSessionWrapperUnavailable,VmmsResponseKeys.UcSessionWrapperUnavailable},
            {Keys.UserAuthorizeFail,VmmsResponseKeys.UserAuthorizeFail},
            {Keys.UserNotAllowedOnMeeting,VmmsResponseKeys.UserNotAllowedOnMeeting},
            {Keys.UserAuthenticationFail,VmmsResponseKeys.UserAuthenticationFail},
            {Keys.UserSubscriptionSuspended,VmmsResponseKeys.UserSubscriptionSuspended},
            {Keys.OwnerSubscriptionSuspended,VmmsResponseKeys.OwnerSubscriptionSuspended},
            {Keys.ValidationFailed,VmmsResponseKeys.ValidationFailed},
            {Keys.UserAlreadyProvisioned,VmmsResponseKeys.UserAlreadyProvisioned},
            {Keys.ControlNotAllowed,VmmsResponseKeys.ControlNotAllowed},
            {Keys.DowngradeSubscriptionNotAllowed,VmmsResponseKeys.DowngradeSubscriptionNotAllowed},
            {Keys.OwnerEditFail,VmmsResponseKeys.OwnerEditFail},
            {Keys.ExpiredMeetingAccess,VmmsResponseKeys.ExpiredMeetingAccess},
            {Keys.MalformedJsonFail,VmmsResponseKeys.MalformedJsonFail},
            {Keys.MigrationFail,VmmsResponseKeys.MigrationFail},
            {Keys.UpdateExternalEntityNotAllowed,VmmsResponseKeys.UpdateExternalEntityNotAllowed},
            {Keys.UpdateInProgress,VmmsResponseKeys.UpdateInProgress},
            {Keys.SubscriptionProvisionedButNotConfigured,VmmsResponseKeys.SubscriptionProvisionedButNotConfigured},
            {Keys.MeetingAccessTooManyAttempts,VmmsResponseKeys.MeetingAccessTooManyAttempts},
            {Keys.MeetingAccessForbidden,VmmsResponseKeys.MeetingAccessForbidden},
            {Keys.ResponseUnauthorized,VmmsResponseKeys.ResponseUnauthorized }
        };

        /// <summary>
        /// For example, GetText("partitions.exhausted") returns
        /// VmmsResponseKeys.PartitionExhausted, while GetText("no.such.key") returns
        /// VmmsResponseKeys.GenericError.
        /// </summary>
        public static string GetText(string key)
        {
            // The dictionary uses the default ordinal, case-sensitive comparer, so
            // "Validation.Failed" does not match Keys.ValidationFailed. A null key makes
            // ContainsKey throw ArgumentNullException rather than reach the fallback below.
            if (_vmmsResponseKeyMapping.ContainsKey(key))
            {
                return _vmmsResponseKeyMapping[key];
            }

            // An unmapped identifier never throws; it yields the same value as Keys.GenericError,
            // so callers cannot tell an unknown key from a genuine generic error.
            return VmmsResponseKeys.GenericError;
        }

        /// <summary>
        /// Holds the exact identifier strings that GetText recognises; callers should pass these
        /// constants rather than literal strings, since matching is exact. Because they are const,
        /// their values are copied into calling assemblies at build time.
        /// </summary>
        public static class Keys
        {
            /// <summary>
            /// Mapped to VmmsResponseKeys.GenericError, the same value GetText returns for any
            /// identifier missing from the table.
            /// </summary>
            public const string GenericError = "generic.error.message";
            public const string NoNetworkConnection = "no.network.connection";
            public const string CloudflareRedirectFail = "cloudflare.redirect.failed";
            public const string GatewayAuthFail = "gateway.auth.failed";
            public const string InternalServerError = "internal.server.error";
            public const string PartitionExhausted = "partitions.exhausted";
            public const string VidyoUnavailable = "vidyo.unavailable";
            public const string VoappUnavailable = "voapp.unavailable";
            public const string UcSessionWrapperUnavailable = "uc.session.wrapper.unavailable";
            public const string UserAuthorizeFail = "user.authorized.failed";
            public const string UserNotAllowedOnMeeting = "user.not.allowed.on.meeting";
            public const string UserAuthenticationFail = "user.authentication.failed";
            public const string UserSubscriptionSuspended = "user.subscription.suspended";
            public const string OwnerSubscriptionSuspended = "owner.subscription.suspended";
            public const string ValidationFailed = "validation.failed";
            public const string UserAlreadyProvisioned = "user.already.provisioned";
            public const string ControlNotAllowed = "control.not.allowed";
            public const string DowngradeSubscriptionNotAllowed = "downgrade.subscription.not.allowed";
            public const string OwnerEditFail = "owner.edit.failed";
            public const string ExpiredMeetingAccess = "expired.meeting.access";
            public const string MalformedJsonFail = "malformed.json.failed";
            public const string MigrationFail = "migration.failed";
            public const string UpdateExternalEntityNotAllowed = "update.external.entity.not.allowed";
            public const string UpdateInProgress = "update.in.progress";
            public const string SubscriptionProvisionedButNotConfigured = "subscription.provisioned.but.not.configured";
            public const string MeetingAccessTooManyAttempts = "meeting.access.too.manny.attempts";
            public const string MeetingAccessForbidden = "meeting.access.forbidden";
            public const string ResponseUnauthorized = "response.unauthorized";
        }
    }
}
