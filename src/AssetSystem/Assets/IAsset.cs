/*
 * Contract for an asset wrapper. It records the asset's source: the AssetType, a resource GUID and
 * path, a URL and AssetBundleData. It also declares a default object, a Key and a loaded flag.
 * SetAsset takes the UnityEngine.Object, and the GetAsset overloads hand back an object, either
 * untyped or cast to T.
 */
using System;
using elbeRo.Serialization;
using UnityEngine;


namespace AssetSystem.Assets
{
    public interface IAsset
    {
        AssetType       AssetType               { get; set; }
        Type            Type                    { get; }

        string          ResourceGuid            { get; set; }
        string          ResourcePath            { get; set; }

        string          Url                     { get; }

        AssetBundleData AssetBundleData         { get; set; }

        bool            IsLoaded                { get; }

        object          Key                     { get; }

        UnityEngine.Object DefaultObject        { get; set; }


        void            SetAsset            (UnityEngine.Object asset);
        T               GetAsset<T>         () where T : UnityEngine.Object;
        UnityEngine.Object GetAsset         ();
    }
}
