using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class BribeviaReadXML : MonoBehaviour
{
    protected bool CanShowAd = true;
    protected bool IsMenuAdOn = false;
    // The GameState numbers on which an interstitial is shown.
    protected List<string> AdmobXmlData = new List<string>();

    // Reads the ads XML from AdIDs.XML_URL, else from AdIDs.BACKUP_XML_URL, else from the bundled
    // Resources file, and takes the entry of this game, AdIDs.XML_ID.
    protected IEnumerator LoadXMLData()
    {
        WWW www = new WWW(AdIDs.XML_URL);
        yield return www;
        if (www.error != null)
        {
            www = new WWW(AdIDs.BACKUP_XML_URL);
            yield return www;
        }
        string xml = www.error == null ? www.text : (Resources.Load(AdIDs.RESOURCES_XMLFILENAME) as TextAsset).text;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlElement game = doc.SelectSingleNode("//game[@id='" + AdIDs.XML_ID + "']") as XmlElement;
        if (game != null)
        {
            AdmobXmlData = new List<string>(game.GetAttribute("interstitial").Split(','));
            IsMenuAdOn = game.GetAttribute("menuad") == "true";
            BribeviaDebug.Log("Ads XML of game " + AdIDs.XML_ID + ": interstitial on " + string.Join(",", AdmobXmlData) + ", menu ad " + IsMenuAdOn);
        }
    }
}
