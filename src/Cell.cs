/// <summary>
/// Empty serializable base that lets box and skill cells share one type.
/// </summary>
[System.Serializable]
public abstract class Cell {

}
