/*
 * A read-only value type that exposes the stored local endpoint name through LocalEndpointName.
 */
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct AdvertisingResult
    {
        private readonly string mLocalEndpointName;

        public string LocalEndpointName
        {
            get
            {
                return mLocalEndpointName;
            }
        }
    }
}
