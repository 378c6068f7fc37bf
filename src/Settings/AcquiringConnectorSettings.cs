/*
 * Connector settings: provider base address, sale point identifier and API secret key.
 */
using System;

namespace ET.AcquiringConnector.Settings
{
    public class AcquiringConnectorSettings
    {
        public Uri ProviderBaseUrl { get; set; }
        public string SalePointId { get; set; }
        public string ApiSecretKey { get; set; }
    }
}
