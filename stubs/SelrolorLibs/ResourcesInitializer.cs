// Stand-in for the maker's resources library: loads the game's start-up content (catalogue, settings, configs' file handles) from the backend in one request.
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using Selrolor.Belvinia.Services;

namespace Selrolor
{
    // Kept out of a Selrolor.Resources namespace: such a namespace would hide UnityEngine.Resources from every script in the Selrolor namespaces.
    public class ResourcesInitializer
    {
        private readonly FileResourceRequestFactory fileResources;
        private AcceleratedResources resources = new AcceleratedResources();

        public ResourcesInitializer(FileResourceRequestFactory fileResources, ExternalDownloadRequestFactory downloads, JSONProtocolSerializer serializer, string scheme)
        {
            this.fileResources = fileResources;
        }

        public bool IsSuccessful { get; private set; }
        public Exception Error { get; private set; }

        public List<FileHandler> FileHandles { get { return resources.FileHandles; } }
        public List<Item> Items { get { return resources.Items; } }
        public List<ItemPackage> ItemPackages { get { return resources.ItemPackages; } }
        public List<IAPPackage> IAPPackages { get { return resources.IAPPackages; } }
        public List<Setting> Settings { get { return resources.Settings; } }
        public List<PeriodicRewardConfiguration> PeriodicRewardConfigs { get { return resources.PeriodicRewardConfigs; } }
        public LeaguesConfiguration LeaguesConfig { get { return resources.LeaguesConfig; } }
        public List<GachaConfig> GachaConfigs { get { return resources.GachaConfigs; } }
        public List<Achievement> Achievements { get { return resources.Achievements; } }

        public IEnumerator Initialize(int version)
        {
            var request = fileResources.PrepareGetAcceleratedResourcesRequest(version);
            yield return request.Send();
            IsSuccessful = request.IsSuccessful;
            Error = request.Error;
            if (request.IsSuccessful)
            {
                resources = request.Result;
            }
        }
    }
}
