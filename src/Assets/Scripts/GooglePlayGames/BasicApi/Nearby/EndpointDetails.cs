/*
 * Describes a Nearby endpoint as four read-only strings: endpoint id, device id, name and service
 * id. The fields are readonly, so an instance cannot change after it is built. A default instance
 * holds null in all four.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
        private readonly string mEndpointId;
        private readonly string mDeviceId;
        private readonly string mName;
        private readonly string mServiceId;


        public string EndpointId
        {
            get
            {
                return mEndpointId;
            }
        }

        public string DeviceId
        {
            get
            {
                return mDeviceId;
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
        }

        public string ServiceId
        {
            get
            {
                return mServiceId;
            }
        }
    }
}
