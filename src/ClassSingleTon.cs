/*
 * Lazily creates one shared instance per derived type on first read of instance, calling its Init
 * right after creation and before returning it.
 */
using System;

public class ClassSingleTon<t> where t : ClassSingleTon<t>, new()
{
    private static t assBundleLoader;

    public static t instance
    {
        get
        {
            if (assBundleLoader == null)
            {
                assBundleLoader = Activator.CreateInstance<t>();
                assBundleLoader.Init();
            }

            return assBundleLoader;
        }
    }

    public virtual void Init()
    {
    }
}
