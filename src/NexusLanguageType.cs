/*
 * Language codes, with eng first at zero and jpn last at fifteen.
 */
using UnityEngine;

public enum NexusLanguageType
{
	eng,
    kor,
    taiwan,
    sc,
    idn,
    tha,
    ita,
    esp_cal, //spanish
    esp_latam, //spanish_latin america
    german,
    rus,
    fra,
    prt,
    dutch,
    viet,
    jpn
}
