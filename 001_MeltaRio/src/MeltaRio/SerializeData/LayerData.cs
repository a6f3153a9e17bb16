/*
 * Holds the exported layer list. Validate requires at least one layer, a non-empty name on every
 * layer, and no repeated Id, and returns the message of the first rule that is broken.
 */
using System.Collections.Generic;
using System.Linq;

namespace MeltaRio.SerializeData;

internal class LayerExp : BaseDocumentExp
{
    public (bool, string?) Validate()
    {
        if (LayerItems.Count == 0) return (false, "レイヤー数が正しくありません。");
        foreach (LayerExportItem item in LayerItems) 
            if (string.IsNullOrEmpty(item.Name)) 
                return (false, "レイヤー名称が正しくありません。");

        // Grouping by Id keeps one item per distinct Id, so any duplicate makes the count shrink.
        // For example, Ids "a", "b", "a" give two groups against three items, and the check fails.
        List<LayerExportItem> ids = LayerItems
            .GroupBy(x => x.Id)
            .Select(group => group.First())
            .ToList();
        if(LayerItems.Count != ids.Count) return (false, "レイヤーIDが正しくありません。");
        
        return (true, null);
    }

    // レイヤーデータ
    public List<LayerExportItem> LayerItems { get; set; } = null!;
}

internal class LayerExportItem
{
    public string? Id { get; set; }

    public string? Name { get; set; }

    public bool IsVisible { get; set; }

    public bool IsLabelVisible { get; set; }

    public int ZOrder { get; set; }
}
