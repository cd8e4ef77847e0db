// Stand-in for the company's dream-reading lookups: keyword search and classes over the sample entries in DIR/jiemeng.json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

public partial class StandInServer
{
    /// <summary>
    /// jc/SearchJieMeng (Keyword, Page): the entries whose JMMC holds Keyword; jc/GetSonClassify (Class, Page): those of
    /// that Class. Page n of 10 entries; ReturnCode is the page count (the client reads it so), 0 with [] when none match.
    /// </summary>
    string JieMeng(string name, Dictionary<string, string> values)
    {
        bool search = Same(name, "jc/SearchJieMeng");
        if (!search && !Same(name, "jc/GetSonClassify"))
        {
            return null;
        }
        string asked = values.GetValueOrDefault(search ? "Keyword" : "Class", "");
        var found = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "jiemeng.json"))).AsArray()
            .Where(e => search ? ((string)e["JMMC"]).Contains(asked) : (string)e["Class"] == asked).ToList();
        int page = int.TryParse(values.GetValueOrDefault("Page"), out var n) && n > 0 ? n : 1;
        var list = new JsonArray(found.Skip((page - 1) * 10).Take(10).Select(e => e.DeepClone()).ToArray());
        return WanNianLi.Result((found.Count + 9) / 10, list.ToJsonString(Json), "");
    }
}
