/*
 * Tags a scene object with a MapPointType that MapPointHolder reads when drawing icons. The
 * overloads set the type from an enum, an integer or a name.
 */
using UnityEngine;

public class MapaPoint : MonoBehaviour {
    public MapPointHolder.MapPointType type;
	
	public void ChangeTo(MapPointHolder.MapPointType type) {
        this.type = type;
    }
    public void ChangeTo(int type) {
        ChangeTo((MapPointHolder.MapPointType)type);
    }
    /// <summary>
    /// Names match case-sensitively against the enum names; an unmatched name leaves type
    /// unchanged.
    /// </summary>
    public void ChangeTo(string type) {
        foreach(MapPointHolder.MapPointType t in System.Enum.GetValues(typeof(MapPointHolder.MapPointType))) {
            if (type == t.ToString()){
                ChangeTo(t);
                return;
            }
        }
    }
}
