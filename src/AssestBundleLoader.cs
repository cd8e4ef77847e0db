/*
 * Brings the local asset bundle folder up to date with a server. The local Config.json manifest is
 * read and the remote Config.json is fetched, then the two are compared by UIID, and each new or
 * changed bundle is downloaded in turn inside a coroutine. OnInit must run first because it sets
 * the relative path that every later step shares. Progress, resume state and completion are
 * published through the BDFrameLife data listener. The local Config.json is replaced only after
 * the last queued file is saved, so an interrupted run keeps the old manifest and the next run
 * compares again.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BDFramework.Helper;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.Networking;

//加载 assset bundle
public class AssestBundleLoader : ClassSingleTon<AssestBundleLoader>
{  
    //服务器资源的地址
    private string url = MonoSingleton<ProjectSetting>.instance.assetLoadUrl;
    /// <summary>
    /// Relative folder AssetBundles/&lt;name&gt;/&lt;platform folder&gt;/Art/, ending in a slash.
    /// It is empty until OnInit sets it, and the config URL, the local file paths and
    /// IsInAssetFolder all read it.
    /// </summary>
    [HideInInspector]
    private string path;

    public void OnInit(string _path)
    {
        // For _path "game" this yields AssetBundles/game/<platform folder>/Art/, and the local
        // config then lives at persistentDataPath/AssetBundles/game/<platform
        // folder>/Art/Config.json.
        path = "AssetBundles/" + _path + "/" + Utils.GetPlatformPath(Application.platform) + "/Art/";
        Debug.Log("path:" + path);
        var oldConfigPath = Application.persistentDataPath + "/" + path + "Config.json";
        Debug.Log("oldConfigPath:" + oldConfigPath);
        LoadAssest(oldConfigPath);
    }

    /// <summary>
    /// Makes sure the config folder and file exist, so the read below never finds a missing file.
    /// On a first run the file is empty, so every remote bundle is treated as new.
    /// </summary>
    public void LoadAssest(string oldConfigPath)
    {
        // HandleString drops the file name and leaves the folder to create.
        var filedir = HandleString(oldConfigPath);
        if(!Directory.Exists(filedir))
        {
            Debug.Log("filedir:" + filedir);
            Directory.CreateDirectory(filedir);
        }

        if (!File.Exists(oldConfigPath))
        {
            Debug.Log("oldConfigPath:" + oldConfigPath);
            var filesteam = File.Create(oldConfigPath);
            filesteam.Close();
        }
        //读取本地配置文件
        LoadLocalConfig(oldConfigPath, GetoldConfig);
    }

    //下载捆绑包
    void GetoldConfig(ManifestConfig obj)
    {  
        Dictionary<string,ManifestItem> oldassbundle;

        // A null config, from an empty or missing local file, becomes an empty map, so
        // CompareConfig reports every remote entry.
        if (obj !=null)
        {
            oldassbundle = obj.GetAllManifestItem();
        }
        else
        {
            oldassbundle = new Dictionary<string, ManifestItem>();
        } 

        // The remote manifest sits beside the bundles at url+path+Config.json. The callback runs
        // only when that request ends without an error; otherwise DownConfig only logs.
        IEnumeratorTool.StartCoroutineAB(DownConfig(url+path+"Config.json", delegate(ManifestConfig newConfig)
        {
            var newassbundle = newConfig.GetAllManifestItem();
            List<string> difference =  CompareConfig(oldassbundle,newassbundle);
            
            //资源界面弹框
            DataListenerService dataListener = DataListenerServer.Create("BDFrameLife");
            //变化的资源名
            Queue<string> Queuename = new Queue<string>();

            //遍历 然后dequeue
            for (int i = 0; i < difference.Count; i++)
            {
                Queuename.Enqueue(difference[i]);
            }

            // Nothing differs, so progress is reported as complete and OnAssetBundleOever fires at
            // once, without rewriting the local Config.json.
            if (Queuename.Count == 0)
            {
                BDebug.Log("没有可加载的assestbundle");
                dataListener.SetData("SingleLoadAssetBundleProcess", 1f);
                dataListener.SetData("LoadAssetBundleProcess", "资源验证完毕...1/1");
                dataListener.TriggerEvent("OnAssetBundleOever", null);
            }
            //统一加载
            else
            {
                // newConfig.ToString() is the text written as the local Config.json once the last
                // pack is saved.
                IEnumeratorTool.StartCoroutineAB(DownloadFile(url + path, path, newConfig.ToString(), Queuename));
            }
        }));
    }

    //对比本地和远程配置  找出不同
    List<string> CompareConfig(Dictionary<string, ManifestItem> oldassbundle, Dictionary<string, ManifestItem> newassbundle )
    {
        List<string> difference = new List<string>();
        // Only entries in the new manifest are checked; names found only in the old one are
        // neither reported nor deleted.
        foreach (var item in newassbundle)
        {
            // A name that would resolve outside the Art folder is skipped, so it is never
            // requested or written.
            if (!IsInAssetFolder(item.Value.Name))
            {
                Debug.Log("skip asset name:" + item.Value.Name);
                continue;
            }

            // Example: old {a: UIID 1} and new {a: UIID 2, b: UIID 5} give [a's name, b's name];
            // an a with equal UIIDs would be left out. The result follows the new dictionary's
            // enumeration order.
            if (oldassbundle.ContainsKey(item.Key))
            {
                if (oldassbundle[item.Key].UIID != item.Value.UIID)
                {
                    difference.Add(item.Value.Name);
                }
            }
            else
            {
                difference.Add(item.Value.Name);
            }
        }

        return difference;
    }

    //资源名拼接后的本地路径必须在本地资源目录内
    bool IsInAssetFolder(string name)
    {
        // A null or empty name counts as outside the folder.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        try
        {
            var baseDir = Path.GetFullPath(Application.persistentDataPath + "/" + path);
            var full = Path.GetFullPath(Application.persistentDataPath + "/" + path + name);
            // Both paths are normalised first, so "ui/a.ab" passes, while "../Config.json" or an
            // absolute name resolves elsewhere and fails. The strict length test also rejects a
            // name that resolves to the folder itself.
            return full.Length > baseDir.Length && full.StartsWith(baseDir, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            // Any path-resolution error also counts as outside.
            return false;
        }
    }

    //网络资源路径 相对路径:AssetBundles/android/Art/XXXXX.unity3d或者AssetBundles/android/Art/XXXXX  文件名
    //相对的资源路径相对persistentDataPath或者networkbasePath
    IEnumerator DownloadFile(string url, string path,string configJson,Queue<string> Queuename) //基础的路径加载相应的资源
    {
        //资源界面弹框
        DataListenerService dataListener = DataListenerServer.Create("BDFrameLife");
        // count is the queue size at the start and the denominator of every progress message.
        int count =  Queuename.Count;

        while (Queuename.Count > 0)
        {
            // When offline, the remaining queue is published under LoadAssetBundleDuanWang
            // together with url, path and the config text, and the loop stops.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                dataListener.SetData("LoadAssetBundleDuanWang", new DownAssestClass()
                {
                    jsonname = configJson,
                    path = path,
                    url = url,
                    Queuename = Queuename
                });
                break;
            }

            var name = Queuename.Dequeue();
            UnityWebRequest uwr = UnityWebRequest.Get(url + name);
            //请求资源
            uwr.SendWebRequest();
            //资源请求超时或者出错
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.Log(uwr.error);
                // A failed name goes back to the tail of the queue, so the published state still
                // contains it.
                Queuename.Enqueue(name);
                dataListener.SetData("LoadAssetBundleDuanWang", new DownAssestClass()
                {
                    jsonname = configJson,
                    path = path,
                    url = url,
                    Queuename = Queuename
                });
                break;
            }
            else
            {
                //获取资源的下载路径
                var des = string.Format("{0}/{1}{2}", Application.persistentDataPath, path, name);
                // This is read after the dequeue, so with 3 files queued the first download shows
                // 1/3 and the last shows 3/3.
                dataListener.SetData("LoadAssetBundleProcess", $"正在加载请稍后...{count - Queuename.Count}/{count}");
                string spath = HandleString(des);
                //将资源下载到本地
                var IsSud = true;
                // The request is not yielded on. Instead this loop polls isDone once a frame,
                // pushes per-file progress, and drops out if connectivity is lost mid-download.
                while (!uwr.isDone)
                {
                    //如果中断了资源加载则停止  然后重启线程一个个加载
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Queuename.Enqueue(name);
                        // Setting IsSud to false keeps the half-finished response from being
                        // written below.
                        IsSud = false;
                        dataListener.SetData("LoadAssetBundleDuanWang", new DownAssestClass()
                        {
                            jsonname = configJson,
                            path = path,
                            url = url,
                            Queuename = Queuename
                        });
                        break;
                    }

                    dataListener.SetData("SingleLoadAssetBundleProcess", uwr.downloadProgress);
                    yield return 0;

                }

                if (uwr.isDone  && IsSud)
                {
                    try
                    {
                        if (uwr.isNetworkError || uwr.isHttpError)
                            throw new System.Exception(uwr.error);
                        var bytes = uwr.downloadHandler.data;
                        // File.Create truncates any earlier copy of this bundle.
                        var filestream = File.Create(des);
                        filestream.Write(bytes, 0, bytes.Length);
                        filestream.Flush();
                        filestream.Close();
                        filestream.Dispose();
                        dataListener.SetData("SingleLoadAssetBundleProcess", uwr.downloadProgress);
                        // Only once the final file is saved is the new manifest written as the
                        // local Config.json and completion signalled.
                        if (Queuename.Count == 0)
                        {
                            File.WriteAllText($"{Application.persistentDataPath}/{path}/Config.json", configJson);
                            dataListener.TriggerEvent("OnAssetBundleOever", null);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Debug.Log(ex.ToString());
                        // A write or HTTP failure requeues the name and publishes the same resume
                        // state as the offline case.
                        Queuename.Enqueue(name);
                        dataListener.SetData("LoadAssetBundleDuanWang", new DownAssestClass()
                        {
                            jsonname = configJson,
                            path = path,
                            url = url,
                            Queuename = Queuename
                        });
                        break;
                    }
                }
                else
                { 
                    // Reached only after a mid-download disconnect, whose state was already
                    // published.
                    break;
                }
            }
        }
        
        // These totals are set on every exit from the loop, including the breaks above.
        dataListener.SetData("SingleLoadAssetBundleProcess", 1f);
        dataListener.SetData("LoadAssetBundleProcess", $"资源加载完毕...{count}/{count}");
    }

    //截取url中资源的路径
    string HandleString(string url)
    {   //从最后一个/截取 
        // Returns everything before the last '/', so "/a/b/Config.json" gives "/a/b". A string
        // with no '/' makes num -1, and Substring then throws.
        var num = url.LastIndexOf('/');
        var sf = url.Substring(num);
        var filedir = url.Substring(0, num);

        return filedir;
    }

    //加载本地配置
    void LoadLocalConfig(string _path, System.Action<ManifestConfig> action)
    {
        string s = string.Empty;
        Debug.Log("_path:" + _path);
        if (File.Exists(_path))
        {
            // Lines are joined without separators, so the manifest text must not rely on line
            // breaks.
            string[] text = File.ReadAllLines(_path);
            if (text != null)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    Debug.Log(text[i]);
                    s = s + text[i];
                }
            }
        }

        Debug.Log(s);
        // A missing or empty file hands null to the callback.
        if (string.IsNullOrEmpty(s))
        {
            action(null);
        }
        else
        {
            action(new ManifestConfig(s));
        }
    }

    //加载远程配置  下载下来对比 然后返回对应差异内容
    public IEnumerator DownConfig(string url, System.Action<ManifestConfig> action)
    {
        Debug.Log("configurl:" + url);
        // The coroutine resumes once the WWW request finishes.
        WWW www = new WWW(url);
        yield return www;

        Debug.Log(www.url);
        if (www.isDone && www.error == null)
        {
            Debug.Log("Config" + www.text);
            // An empty response body hands null to the callback.
            if (!string.IsNullOrEmpty(www.text))
            {
                action(new ManifestConfig(www.text));
            }
            else
            {
                action(null);
            }
        }

        // On an error the callback is never invoked, so the chain started by GetoldConfig stops
        // here.
        if (www.error != null)
        {
            Debug.Log("www.error:" + www.error);
        }
    }
}
