// Stand-in for TypeSafe (generated asset wrappers): resources loaded through the engine's Resources, scenes, sorting layers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TypeSafe
{
    public interface IResource
    {
        string Name { get; }
        string Path { get; }
        Type Type { get; }
        void Unload();
    }

    public class Resource<TResource> : IResource where TResource : Object
    {
        private TResource loaded;

        public Resource(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; private set; }
        public string Path { get; private set; }

        public Type Type
        {
            get { return typeof(TResource); }
        }

        public TResource Load()
        {
            if (loaded == null)
            {
                loaded = Resources.Load<TResource>(Path);
            }
            return loaded;
        }

        public void Unload()
        {
            loaded = null;
        }
    }

    public class PrefabResource : Resource<GameObject>
    {
        public PrefabResource(string name, string path) : base(name, path)
        {
        }

        public GameObject Instantiate()
        {
            return Object.Instantiate(Load());
        }
    }

    public static class TypeSafeUtil
    {
        public static List<Resource<TResource>> GetResourcesOfType<TResource>(IList<IResource> list) where TResource : Object
        {
            List<Resource<TResource>> result = new List<Resource<TResource>>();
            foreach (IResource r in list)
            {
                Resource<TResource> typed = r as Resource<TResource>;
                if (typed != null)
                {
                    result.Add(typed);
                }
            }
            return result;
        }

        public static void UnloadAll(IList<IResource> list)
        {
            foreach (IResource r in list)
            {
                r.Unload();
            }
        }
    }

    public sealed class Scene
    {
        public Scene(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public string name { get; private set; }
        public int index { get; private set; }

        public static implicit operator string(Scene scene)
        {
            return scene.name;
        }

        public static explicit operator int(Scene scene)
        {
            return scene.index;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public sealed class SortingLayer
    {
        public SortingLayer(string name, int id)
        {
            this.name = name;
            this.id = id;
        }

        public string name { get; private set; }
        public int id { get; private set; }
    }
}
