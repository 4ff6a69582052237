/*
 * MonoBehaviour exposing a public Build method whose body is empty.
 */
using UnityEngine;

public class AutoBuild : MonoBehaviour {

    public void Build() {
    }

}
