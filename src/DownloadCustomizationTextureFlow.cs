/*
 * Loads the PNG texture for a customization item, reading it from a per-item file under
 * Application.persistentDataPath when present, or otherwise downloading it from the path listed
 * for that item and saving it there.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services;
using Selrolor.WelnoNex.BelviniaServices;
using System;
using System.Collections;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class DownloadCustomizationTextureFlow
    {
        public DownloadCustomizationTextureFlow() { }

        public Exception DownloadCustomizationTextureError { get; private set; }
        public Texture2D Texture { get; private set; }

        public IEnumerator DownloadCustomizationTexture(string property)
        {
            // The file name is the item label plus ".png", so a label containing path separators
            // would resolve into a subdirectory.
            var path = string.Format("{0}/{1}.png", Application.persistentDataPath, property);

            if (System.IO.File.Exists(path))
            {
                var bytes = System.IO.File.ReadAllBytes(path);
                // The 1x1 size is only a starting point, because LoadImage resizes the texture to
                // the decoded image's dimensions.
                Texture = new Texture2D(1,1);
                Texture.LoadImage(bytes);
            }
            else if(UserDataManager.Instance.ResourcesManager.CustomizationItems.TryGetValue(property, out path))
            {
                var downloadTextureFlow = new DownloadTextureFlow();
                yield return downloadTextureFlow.DownloadTexture(path);
                if (downloadTextureFlow.DownloadTextureError == null)
                {
                    Texture = downloadTextureFlow.Texture;
                    // The cache path is rebuilt because path now holds the download path, and the
                    // saved file makes the next call for this label take the disk branch without
                    // downloading.
                    System.IO.File.WriteAllBytes(string.Format("{0}/{1}.png", Application.persistentDataPath, property), Texture.EncodeToPNG());
                }
            }
        }
    }
}
