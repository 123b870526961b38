/*
 * Declares one method for components that start loading their asset references asynchronously.
 */
namespace AssetSystem.Components
{
    public interface IAssetComponent
    {
        void LoadAssetReferencesAsync();
    }
}
