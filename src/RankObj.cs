/// <summary>
/// One entry of the rank list.
/// </summary>
public class RankObj
{
    public string name;
    public int score;

    public RankObj(string name, int score)
    {
        this.name = name;
        this.score = score;
    }
}
