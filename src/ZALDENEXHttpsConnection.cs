/*
 * Sends one API request as an HTTPS POST from a Unity component and reports the result through a
 * callback. ConnectToServer prepares the request and starts the Connect coroutine. Connect posts
 * the form data and polls once per frame against a 25-second deadline. It then gives the response
 * bytes to the net manager along with a completion action that calls the callback. The failure
 * paths go through ErrorProc, which passes null bytes instead. Each path then destroys the
 * component, so one instance serves one request.
 */
using ZALDENEX.Net;
using MeldavelMC.Unity.Net;
using UnityEngine;
using System;
using System.Collections;

public class ZALDENEXHttpsConnection : MonoBehaviour {
    static Action<NetResponse> callback;

    public bool IsBusy { get; private set; }

    private void Awake()
    {
        IsBusy = false;
    }

    public void ConnectToServer(ReqApiBase api, Action<NetResponse> callback)
    {
        // While a request is in flight, further calls return at once and their callback is never
        // invoked.
        if (IsBusy)
        {
            return;
        }
        IsBusy = true;

        var request = new NetRequest();
        var isSucceed = request.PrepareConnect(api, (res) =>
        {
        });

        if (isSucceed == false)
        {
            ErrorProc(request, callback);
            return;
        }

        StartCoroutine(Connect(request, callback));
    }

    IEnumerator Connect(NetRequest baseRequest, Action<NetResponse> callback)
    {
        var info = baseRequest.CreateConnectInfo(null);

        ZALDENEXNetManager.SharedInstance.WillStartConnect(info);

        var request = new UniWeb.HTTP.Request("POST", info.Url);

        request.bytes = info.GetPostData();

        var timeout = System.DateTime.Now.AddSeconds(25);

        request.SetHeader("Content-Type", "application/x-www-form-urlencoded");
        request.SetHeader("Accept", "*/*");
        request.SetHeader("User-Agent", ZALDENEXNetManager.UserAgent);

        request.Send();

        while (!request.isDone)
        {
            // The deadline is wall-clock time taken when the coroutine starts and is checked each
            // frame. IsBusy is cleared before ErrorProc, so the flag is reset on timeout too.
            if (System.DateTime.Now > timeout)
            {
                request.Abort();
                IsBusy = false;
                ErrorProc(baseRequest, callback);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        IsBusy = false;

        if (request.exception != null)
        {
            ErrorProc(baseRequest, callback);
            yield break;
        }

        var response = request.response;

        // Any status other than 200, including other 2xx codes, goes down the error path with null
        // bytes.
        if (!(response.status == 200))
        {
            ErrorProc(baseRequest, callback);
            yield break;
        }

        ZALDENEXNetManager.SharedInstance.DidEndConnectHttps(baseRequest, response.bytes, () =>
        {
            callback(baseRequest.Response);
        });
        Destroy(this);
    }

    void ErrorProc(NetRequest request, Action<NetResponse> callback)
    {
        ZALDENEXNetManager.SharedInstance.DidEndConnectHttps(request, null, () =>
        {
            callback(request.ReceiveResultFromHttps(null));
        });
        Destroy(this);
    }
}
