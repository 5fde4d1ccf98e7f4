/*
 * Holds one Exs row. Text, Trans and Src have private setters, so only the nested Builder fills
 * them, after base.Build has created the instance; CopyFrom copies these three and leaves the rest
 * to the base builder.
 */
using IxvoNo.Internal.DataStore;

namespace IxvoNo.Lexicon;

public class ExsEntity : IdEntity, IExs
{
    /// <summary>
    /// Shared instance that SqliteExsLexicon returns when a lookup finds nothing, so callers always
    /// get a non-null value.
    /// </summary>
    public static ExsEntity Empty { get; } = new ExsEntity();

    public override long? Iid { get; protected set; } = null;

    public string? Text { get; private set; } = null;

    public string? Trans { get; private set; } = null;

    public string? Src { get; private set; } = null;

    public ExsEntity() : base() { }

    public class Builder : IdEntityBuilder<ExsEntity>
    {
        public override long? Iid { get; set; }

        public string? Text { get; set; }

        public string? Trans { get; set; }

        public string? Src { get; set; }

        public override ExsEntity Build()
        {
            var entity = base.Build();
            entity.Text = Text;
            entity.Trans = Trans;
            entity.Src = Src;
            return entity;
        }

        public override Entity.Builder<ExsEntity> CopyFrom(ExsEntity entity)
        {
            Text = entity.Text;
            Trans = entity.Trans;
            Src = entity.Src;
            return base.CopyFrom(entity);
        }
    }

}
