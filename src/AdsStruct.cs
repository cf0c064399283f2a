/*
 * Plain data holder for one ad's display content: image textures, text fields, an ad-choices label
 * and link, and an integer value.
 */
using UnityEngine;
using AudienceNetwork;
using Facebook.Unity;
using GoogleMobileAds.Api;

public class AdsStruct
{
    public Texture2D Texture;
    public Texture2D Icon;
    public Texture2D AdChoiceIcon;
    public string Title;
    public string Body;
    public string CallToAction;
    public string Subtitle;
    public string SocialContext;
    public string AdChoicesText;
    public string AdChoicesLinkUrl;
    public int value;

    public AdsStruct()
    {
    }
}
