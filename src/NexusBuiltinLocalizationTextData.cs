/*
 * Defines a localization table row, keyed by a string through NexusIndexedData, that holds each
 * language's text in its own string field. Also defines the matching table asset type, which can
 * be created from the DataTable asset menu.
 */
using UnityEngine;
using System;

[Serializable]
public class NexusBuiltinLocalizationTextData : NexusIndexedData<string>
{
    /// <summary>
    /// Each language is a separate field, so supporting a new language means adding a field here.
    /// </summary>
    public string eng;
    public string kor;
    public string taiwan;
    public string sc;
    public string idn;
    public string tha;
    public string ita;
    public string esp_cal;
    public string esp_latam;
    public string german;
    public string rus;
    public string fra;
    public string prt;
    public string dutch;
    public string viet;
    public string jpn;
}

[CreateAssetMenu(menuName = "DataTable/NexusBuiltinLocalizationTextDataTable")]
public class NexusBuiltinLocalizationTextDataTable : NexusIndexedDataTable<string, NexusBuiltinLocalizationTextData>
{

}
