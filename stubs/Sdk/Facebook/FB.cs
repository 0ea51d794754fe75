// Stand-in for the Facebook Unity SDK (FB, FBResult): init and login succeed; Feed prints and records the post.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; }
    public string Error { get; }
}

public static class FB
{
    public static readonly List<string> Posts = new List<string>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Facebook.InitDelegate onInitComplete)
    {
        IsInitialized = true;
        onInitComplete();
    }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        IsLoggedIn = true;
        callback(new FBResult("Logged in (Facebook stand-in)", null));
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
    {
        string post = "to='" + toId + "' link='" + link + "' name='" + linkName + "' caption='" + linkCaption
            + "' description='" + linkDescription + "' picture='" + picture + "'";
        Posts.Add(post);
        Debug.Log("FB.Feed: " + post);
    }
}
