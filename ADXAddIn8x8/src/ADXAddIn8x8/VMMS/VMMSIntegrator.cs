// ReSharper disable once CheckNamespace

namespace ADXAddIn8x8.VMMS
{
    using System;
    using System.Net;
    using Common;
    using Common.Models;
    using ADXAddIn8x8.VMMS.API;
    using ADXAddIn8x8.VMMS.Enums;
    using static ADXAddIn8x8.AddinModule;

    public static class VMMSIntegrator
    {
        /// <summary>
        /// Returns the invite only for status 200. Any other status shows the response's error
        /// message. An exception is tracked as FAIL, logged and shown. Both failure paths return
        /// null, so callers never see an exception from here.
        /// </summary>
        public static JitsiInvite GetJitsiInvite(Guid requestID)
        {
            try
            {
                var response = VMMSRequest.sendVMMSRequest<JitsiInvite, object>(VMMSOperationTypes.GetJitsiInvite, null, requestID, "");

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.GetResponseObj();
                }

                ShowWarningVm(response.ErrorMessage);
                return null;
            }
            catch (Exception ex)
            {
                Amplitude.TrackEvent(Amplitude.EVENTS.ADD_MEETING_TO_CALENDAR, new { RequestID = requestID }, Amplitude.EVENT_STATE.FAIL);
                Logger.LogError(ex);
                ShowWarningVm(ex.Message);
            }

            return null;
        }
    }
}
