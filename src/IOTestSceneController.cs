/*
 * Builds a list of two sample UserData records, each with a name, an age and three scores, when
 * the scene starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class IOTestSceneController : NexusMonoBehaviour {

    /// <summary>
    /// Plain data holder with public fields only.
    /// </summary>
    public class UserData
    {
        public string name;
        public int age;
        public int[] scores;
    }


    // Use this for initialization
    void Start () {
	    var allUserData = new List<UserData>()
        {
            new UserData{ name = "스폰지밥", age = 30, scores = new[] {1,2,3}},
            new UserData{ name = "뚱이", age = 30, scores = new[] {4,5,6}}
        };
    }
}
