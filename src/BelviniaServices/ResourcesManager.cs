using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex.BelviniaServices
{
    /// <summary>
    /// This class is responsible for getting external files from Resources.
    /// </summary>
    public class ResourcesManager : MonoBehaviour
    {
        #region Public Delegates
        /// <summary>
        /// The initialized resources manager.
        /// </summary>
        public Action InitializedResourcesManager;
        /// <summary>
        /// The failed resources manager initialization.
        /// </summary>
        public Action<Exception> FailedResourcesManagerInitialization;
        #endregion
        #region Public Methods Tasks
        /// <summary>
        /// Gets the text resources.
        /// </summary>
        /// <returns>The text resources.</returns>
        /// <param name="fileHandlers">File handlers.</param>
        protected IEnumerator GetTextResources(List<FileHandler> fileHandlers)
        {
            // Runs the whole download sequence before deciding; on success the list goes to
            // LoadTextResources, otherwise only the failure event fires and nothing is loaded.
            var flow = new GetTextResourcesFlow();
            yield return flow.GetTextResources(fileHandlers);
            if (flow.GetTextResourcesError == null)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.INFO, "Got text resources");
                // LoadTextResources is empty here, so subclasses must override it; this method
                // never calls FinishInitialization itself.
                LoadTextResources(flow.TextResources);
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.ERROR, flow.GetTextResourcesError.Message);
                FailedInitialization(flow.GetTextResourcesError);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Calls FailedLoading event
        /// </summary>
        /// <param name="error">Error</param>
        protected void FailedInitialization(Exception error)
        {
            // Null check because nobody may have subscribed; with no listener the failure is only
            // logged.
            if (FailedResourcesManagerInitialization != null)
                FailedResourcesManagerInitialization(error);
        }

        /// <summary>
        /// Calls Initialized event
        /// </summary>
        protected void FinishInitialization()
        {
            // Subclasses call this once their own loading is done; with no subscriber nothing
            // happens.
            if (InitializedResourcesManager != null)
                InitializedResourcesManager();
        }

        protected virtual void LoadTextResources(List<BelviniaTextResource> resources)
        {

        }
        #endregion
    }
    /// <summary>
    /// Get text resources flow.
    /// </summary>
    public class GetTextResourcesFlow
    {
        #region Public Fields
        /// <summary>
        /// Get text resources error.
        /// </summary>
        /// <value>The get text resources error.</value>
        public Exception GetTextResourcesError { get; private set; }
        /// <summary>
        /// Texts resources.
        /// </summary>
        /// <value>The text resources.</value>
        public List<BelviniaTextResource> TextResources { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Downloads each non-PNG handler one after another, in list order, waiting for each
        /// request before starting the next.
        /// </summary>
        public IEnumerator GetTextResources(List<FileHandler> fileHandlers)
        {
            // A fresh list on every call, so a second run never mixes results with an earlier one.
            TextResources = new List<BelviniaTextResource>();
            foreach (var handler in fileHandlers)
            {
                // PNG files are skipped entirely; every other mimetype, including unknown ones, is
                // fetched as text.
                if (handler.Mimetype != "image/png")
                {
                    var getContentRequest = Registry.ExternalDownloadRequestFactory.
                    PrepareDownloadTextRequest(handler.Path);
                    yield return getContentRequest.Send();
                    if (getContentRequest.IsSuccessful)
                    {
                        // Content is trimmed so leading or trailing whitespace and newlines from
                        // the file never reach the parser.
                        TextResources.Add(new BelviniaTextResource(handler, getContentRequest.Result.Trim()));
                    }
                    else
                    {
                        // The first failure stops the loop; TextResources then holds only the
                        // files fetched before it, and callers treat any error as a full failure.
                        GetTextResourcesError = getContentRequest.Error;
                        break;
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Download text resource flow.
    /// </summary>
    public class DownloadTextResourceFlow
    {
        #region Public Fields
        /// <summary>
        /// Download text resource error.
        /// </summary>
        /// <value>The download text resource error.</value>
        public Exception DownloadTextResourceError { get; private set; }
        /// <summary>
        /// Gets the text resource.
        /// </summary>
        /// <value>The content.</value>
        public string Content { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Downloads the text resource.
        /// </summary>
        /// <param name="fileHandler">File handler.</param>
        public IEnumerator DownloadTextResource(FileHandler fileHandler)
        {
            // Single-file variant: exactly one of Content or DownloadTextResourceError is set
            // after the coroutine ends.
            var request = Registry.ExternalDownloadRequestFactory.
                PrepareDownloadTextRequest(fileHandler.Path);
            yield return request.Send();
            if (request.IsSuccessful)
            {
                Content = request.Result.Trim();
            }
            else
            {
                DownloadTextResourceError = request.Error;
            }
        }
        #endregion
    }
    /// <summary>
    /// Download asset bundle flow.
    /// </summary>
    public class DownloadAssetBundleFlow
    {
        #region Public Fields
        /// <summary>
        /// Gets the download asset bundle error.
        /// </summary>
        /// <value>The download asset bundle error.</value>
        public Exception DownloadAssetBundleError { get; private set; }
        /// <summary>
        /// Gets the asset bundle.
        /// </summary>
        /// <value>The asset bundle.</value>
        public AssetBundle Bundle { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Downloads the asset bundle.
        /// </summary>
        /// <param name="fileHandler">File handler.</param>
        public IEnumerator DownloadAssetBundle(FileHandler fileHandler)
        {
            var request = Registry.ExternalDownloadRequestFactory.
                PrepareDownloadAssetBundleRequest(fileHandler.Path, 0u);
            yield return request.Send();
            if (request.IsSuccessful)
            {
                // Bundle stays null on failure, so callers check DownloadAssetBundleError first.
                Bundle = request.Result;
            }
            else
            {
                Debug.Log(request.Error);
                DownloadAssetBundleError = request.Error;
            }
        }
        #endregion
    }
    /// <summary>
    /// Download texture flow.
    /// </summary>
    public class DownloadTextureFlow
    {
        #region Public Fields
        /// <summary>
        /// Gets the download texture error.
        /// </summary>
        /// <value>The download texture error.</value>
        public Exception DownloadTextureError { get; private set; }
        /// <summary>
        /// Gets the texture.
        /// </summary>
        /// <value>The texture.</value>
        public Texture2D Texture { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Downloads the texture.
        /// </summary>
        /// <param name="path">Path.</param>
        public IEnumerator DownloadTexture(string path)
        {
            var request = Registry.ExternalDownloadRequestFactory.
                PrepareDownloadBinaryRequest(path);
            yield return request.Send();
            if (request.IsSuccessful)
            {
                // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded
                // image.
                var texture = new Texture2D(1, 1);
                // If the bytes fail to decode, neither Texture nor DownloadTextureError is set, so
                // callers must also check Texture for null.
                if (texture.LoadImage(request.Result))
                {
                    Texture = texture;
                }
            }
            else
            {
                DownloadTextureError = request.Error;
            }
        }
        #endregion
    }
}
