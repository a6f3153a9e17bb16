/*
 * Version, document-type code and id inherited by the document classes.
 */
namespace MeltaRio.SerializeData;

internal class BaseDocumentExp
{
    public int Version { get; set; }

    public int DocumentType { get; set; }

    public string? Id { get; set; }
}
