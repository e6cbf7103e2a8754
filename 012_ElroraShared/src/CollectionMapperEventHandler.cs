namespace Elrora.Shared
{
    public delegate void CollectionMapperEventHandler(object sender, CollectionMapperEventArgs e);
}
