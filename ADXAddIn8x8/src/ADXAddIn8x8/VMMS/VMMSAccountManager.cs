/*
 * Turns contacts and VOS responses into objects, reading the access token from Client.AuthData
 * when none is passed in. The picture method returns null for any failed request. The profile and
 * config methods never return null and substitute an empty object instead.
 */
namespace ADXAddIn8x8.VMMS
{
    using System;
    using System.Drawing;
    using Common.Models;
    using ADXAddIn8x8.VMMS.API;
    using static ADXAddIn8x8.AddinModule;

    public static class VMMSAccountManager
    {
        public static Image GetContactPicture(string userId, Guid requestId)
        {
            var pictureContent = ContactsAppRequest.sendRequestOctetStream(Client.AuthData["access_token"], userId, requestId);

            if (pictureContent != null)
            {
                // An image read from a stream needs that stream for its whole life, so a copy is
                // returned and the stream can be closed.
                Image image;
                using (var streamImage = Image.FromStream(pictureContent))
                    image = new Bitmap(streamImage);
                pictureContent.Dispose();
                return image;
            }

            return null;
        }

        /// <summary>
        /// Exceptions from the request, such as a WebException for an error status, still reach the
        /// caller.
        /// </summary>
        public static ProfileInfo GetUserProfileInfo(string token, Guid requestId)
        {
            var response = ContactsAppRequest.sendProfileInfoRequest<ProfileInfo>(token, requestId);
            var profileInfo = response.GetResponseObj();

            if (profileInfo == null)
            {
                return new ProfileInfo();
            }

            return profileInfo;
        }

        /// <summary>
        /// A null result from GetResponseObj becomes a fresh VosConfig.
        /// </summary>
        public static VosConfig GetVosConfig(Guid requestId)
        {
            var response = VosRequest.sendVosConfigRequest<VosConfig>(Client.AuthData["access_token"], requestId);
            var vosConfig = response?.GetResponseObj();
            if (vosConfig == null)
            {
                return new VosConfig();
            }
            return vosConfig;
        }
    }
}
