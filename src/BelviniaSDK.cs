using UnityEngine;
using System;
using Selrolor.Belvinia.Request;
using Selrolor.Belvinia.Protocol;

using BelviniaServices = Selrolor.Belvinia.Services.Registry;
using Selrolor.Belvinia.Logging;

/// <summary>
/// Lives on a persistent object and fills in the Belvinia registry once, in Awake, before other
/// code sends requests through it.
/// </summary>
public class BelviniaSDK : MonoBehaviour
{
	public void Awake()
	{	
		// Set Platform Service URL
		BelviniaServices.PlatformURL = new Uri("https://pv2.selrolor.example");
		
		// Set ApplicationId Property (mandatory)
		BelviniaServices.ApplicationId = "YOUR_BELVINIA_APPLICATION_ID";
		
		// Register the handler used for HTTP requests.
		BelviniaServices.BelviniaRequestHandlerFactory = new BestHttpRequestHandlerFactory();
		
		// Register the handler for external web requests (when you use BelviniaServices.ExternalRequestHandlerFactory).
		// BestHttpRequestHandlerFactory might be used as well if you're using BestHttp in your project. 
		BelviniaServices.ExternalRequestHandlerFactory = new UnityWebRequestHandlerFactory();
		
		// Configure the SDK to use the JSON serializer (mandatory).
		// This is the default option of this version of the SDK, so it isn't necessary to set this property.
		BelviniaServices.ProtocolSerializer = new JSONProtocolSerializer();
		
		// Set Log handler
		BelviniaServices.Log = new MultiChannelLogger(Debug.logger);

		// All timing values are set before Configure() runs. Each minimum stays at or below its
		// maximum: 0.3–0.5 s between pool passes and 4–5 s between retries.
		BelviniaServices.MinTimeSecondsBetweenAsyncPools = 0.3f;
		BelviniaServices.MaxTimeSecondsBetweenAsyncPools = 0.5f;
		BelviniaServices.MinTimeSecondsBetweenRetries = 4;
		BelviniaServices.MaxTimeSecondsBetweenRetries = 5;
		BelviniaServices.MaxAsyncPoolRequests = 100;
		BelviniaServices.Configure();

		// Keeps the object across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
}
