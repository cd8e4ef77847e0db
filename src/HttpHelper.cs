/*
 * Runs web calls as coroutines on this singleton: form-encoded POSTs whose JSON reply becomes an
 * ApiResult, and plain GETs for images or text. A POST reply goes to one place only. That is the
 * one-shot NetMessageProcessing.ApiMsgCallBack as read when RequestPost is called, or else a
 * "NetData" event keyed by the endpoint name, so the callback must be set before the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Web API 请求：表单串 POST 到 NetMessage.ZhengShi + 接口名，回包转成 ApiResult 后分发
/// </summary>
public class HttpHelper : MonoSingleton<HttpHelper>
{
    static DataListenerService listener = DataListenerServer.Create("NetData");

    /// <summary>
    /// 发送请求。回包交给发送时已设置的 NetMessageProcessing.ApiMsgCallBack（一次性），
    /// 否则按接口名触发 "NetData" 事件：参数为 ApiResult，给了 Transform 时为 KeyValuePair&lt;Transform, ApiResult&gt;
    /// </summary>
    public void RequestPost(string getUrl, string data = null, object ctx = null)
    {
        StartCoroutine(Post(getUrl, data ?? string.Empty, ctx, NetMessageProcessing.instance.ApiMsgCallBack));
    }

    IEnumerator Post(string getUrl, string data, object ctx, Action<object> callBack)
    {
        var request = UnityWebRequest.Post(NetMessage.ZhengShi + getUrl, data, "application/x-www-form-urlencoded");
        yield return request.SendWebRequest();
        ApiResult result = null;
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(getUrl + " " + request.error);
        }
        else
        {
            try
            {
                result = JsonMapper.ToObject<ApiResult>(request.downloadHandler.text);
            }
            catch (Exception e)
            {
                Debug.LogError(getUrl + " " + e.Message);
            }
        }
        // 回调只接收它设置之后发出的请求的回包，用一次即清除
        bool own = callBack != null && callBack == NetMessageProcessing.instance.ApiMsgCallBack;
        if (own)
        {
            NetMessageProcessing.instance.ApiMsgCallBack = null;
        }
        // A null result covers network and HTTP errors as well as JSON failures. A captured
        // callback has by then been cleared and is never invoked for this request.
        if (result == null)
        {
            if (ConnecteManager.OffLineNotice != null)
            {
                ConnecteManager.OffLineNotice.SetActive(false);
            }
            CommonUtil.Toast("网络连接失败，请稍后重试");
        }
        else if (own)
        {
            callBack(result);
        }
        else if (ctx is Transform)
        {
            // Listeners of this endpoint then get the pair, not a bare ApiResult, and must expect
            // that shape.
            listener.TriggerEvent(getUrl, new KeyValuePair<Transform, ApiResult>((Transform)ctx, result));
        }
        else
        {
            listener.TriggerEvent(getUrl, result);
        }
    }

    /// <summary>
    /// 下载图片
    /// </summary>
    public void GetPIC(string url, Action<Texture2D> action)
    {
        StartCoroutine(Get(url, request =>
        {
            // The 2×2 size is only a starting size, because LoadImage resizes the texture to the
            // downloaded image.
            var texture = new Texture2D(2, 2);
            texture.LoadImage(request.downloadHandler.data);
            action(texture);
        }));
    }

    /// <summary>
    /// 下载文本
    /// </summary>
    public void GetTxtText(string url, Action<string> action)
    {
        StartCoroutine(Get(url, request => action(request.downloadHandler.text)));
    }

    IEnumerator Get(string url, Action<UnityWebRequest> done)
    {
        // A null or empty url ends the coroutine at once, so the callback never runs.
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }
        var request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        // On error the failure is only logged and done is not called, so GetPIC and GetTxtText
        // callers hear nothing.
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(url + " " + request.error);
        }
        else
        {
            done(request);
        }
    }
}
