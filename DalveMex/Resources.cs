/*
 * Exposes entries of the "DalveMexData" resources in this assembly as static string properties. A
 * ResourceManager is created on first use and kept for all later lookups. Each property looks up
 * the key that matches its own name, using the culture held in Culture. Nothing is cached here, so
 * every read runs a fresh lookup.
 */
namespace DalveMex
{
    /// <summary>
    /// Strongly typed access to the program's hidden-name strings in "DalveMexData", the same kind
    /// of class as ResourceStrings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read. Two threads that read it at the same
        /// moment may each build a manager, and the last assignment is the one kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, and ResourceManager then uses the current UI culture of the calling
        /// thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Only static members are used, so no instance is needed to read any entry.
        /// </summary>
        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built only on the first read and reused afterwards.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resources name without its
                    // ".resources" suffix, or lookups throw MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalveMexData", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            // One value governs every property below, and a change affects only reads made after
            // it.
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// The key literal equals the property name. The lookup falls back from a specific culture
        /// to its parent and then to the neutral resources, for example "de-AT" to "de" to neutral.
        /// </summary>
        internal static string mid000160
        {
            // Returns null when the key exists in none of the resource sets on that fallback path.
            get { return ResourceManager.GetString("mid000160", resourceCulture); }
        }

        internal static string mid000180
        {
            get { return ResourceManager.GetString("mid000180", resourceCulture); }
        }

        internal static string mid000207
        {
            get { return ResourceManager.GetString("mid000207", resourceCulture); }
        }

        internal static string mid000208
        {
            get { return ResourceManager.GetString("mid000208", resourceCulture); }
        }

        internal static string mid000278
        {
            get { return ResourceManager.GetString("mid000278", resourceCulture); }
        }

        internal static string mid000279
        {
            get { return ResourceManager.GetString("mid000279", resourceCulture); }
        }

        internal static string mid000280
        {
            get { return ResourceManager.GetString("mid000280", resourceCulture); }
        }

        internal static string mid000289
        {
            get { return ResourceManager.GetString("mid000289", resourceCulture); }
        }

        internal static string mid000316
        {
            get { return ResourceManager.GetString("mid000316", resourceCulture); }
        }

        internal static string mid000317
        {
            get { return ResourceManager.GetString("mid000317", resourceCulture); }
        }

        /// <summary>
        /// Reading a property returns the resource text only. These getters keep no state, so
        /// repeated reads can differ if Culture changes in between.
        /// </summary>
        internal static string mid000320
        {
            get { return ResourceManager.GetString("mid000320", resourceCulture); }
        }

        internal static string mid000329
        {
            get { return ResourceManager.GetString("mid000329", resourceCulture); }
        }

        internal static string mid000330
        {
            get { return ResourceManager.GetString("mid000330", resourceCulture); }
        }

        internal static string mid000333
        {
            get { return ResourceManager.GetString("mid000333", resourceCulture); }
        }

        internal static string mid000335
        {
            get { return ResourceManager.GetString("mid000335", resourceCulture); }
        }

        internal static string mid000348
        {
            get { return ResourceManager.GetString("mid000348", resourceCulture); }
        }

        internal static string mid000350
        {
            get { return ResourceManager.GetString("mid000350", resourceCulture); }
        }

        internal static string mid000361
        {
            get { return ResourceManager.GetString("mid000361", resourceCulture); }
        }

        internal static string mid000363
        {
            get { return ResourceManager.GetString("mid000363", resourceCulture); }
        }

        internal static string mid000365
        {
            get { return ResourceManager.GetString("mid000365", resourceCulture); }
        }

        internal static string mid000372
        {
            get { return ResourceManager.GetString("mid000372", resourceCulture); }
        }

        /// <summary>
        /// The key numbers are not consecutive, and each property maps exactly one key. A new
        /// resource entry needs its own property here, or a direct ResourceManager.GetString call
        /// with its key.
        /// </summary>
        internal static string mid000513
        {
            get { return ResourceManager.GetString("mid000513", resourceCulture); }
        }

        internal static string mid000515
        {
            get { return ResourceManager.GetString("mid000515", resourceCulture); }
        }

        internal static string mid000516
        {
            get { return ResourceManager.GetString("mid000516", resourceCulture); }
        }

        internal static string mid000517
        {
            get { return ResourceManager.GetString("mid000517", resourceCulture); }
        }

        internal static string mid000518
        {
            get { return ResourceManager.GetString("mid000518", resourceCulture); }
        }

        internal static string mid000524
        {
            get { return ResourceManager.GetString("mid000524", resourceCulture); }
        }

        internal static string mid000525
        {
            get { return ResourceManager.GetString("mid000525", resourceCulture); }
        }

        internal static string mid000526
        {
            get { return ResourceManager.GetString("mid000526", resourceCulture); }
        }

        internal static string mid000527
        {
            get { return ResourceManager.GetString("mid000527", resourceCulture); }
        }

        internal static string mid000528
        {
            get { return ResourceManager.GetString("mid000528", resourceCulture); }
        }

        internal static string mid000529
        {
            get { return ResourceManager.GetString("mid000529", resourceCulture); }
        }

        internal static string mid000530
        {
            get { return ResourceManager.GetString("mid000530", resourceCulture); }
        }

        /// <summary>
        /// Each read runs a fresh lookup, so a value a caller already holds does not change when
        /// Culture changes later.
        /// </summary>
        internal static string mid000534
        {
            get { return ResourceManager.GetString("mid000534", resourceCulture); }
        }

        internal static string mid000535
        {
            get { return ResourceManager.GetString("mid000535", resourceCulture); }
        }

        internal static string mid000536
        {
            get { return ResourceManager.GetString("mid000536", resourceCulture); }
        }

        internal static string mid000537
        {
            get { return ResourceManager.GetString("mid000537", resourceCulture); }
        }

        internal static string mid000538
        {
            get { return ResourceManager.GetString("mid000538", resourceCulture); }
        }

        internal static string mid000543
        {
            get { return ResourceManager.GetString("mid000543", resourceCulture); }
        }

        internal static string mid000547
        {
            get { return ResourceManager.GetString("mid000547", resourceCulture); }
        }

        internal static string mid000548
        {
            get { return ResourceManager.GetString("mid000548", resourceCulture); }
        }

        internal static string mid000549
        {
            get { return ResourceManager.GetString("mid000549", resourceCulture); }
        }

        /// <summary>
        /// Because the key is a string literal, renaming it in the resource file makes this getter
        /// return null at run time instead of failing to build.
        /// </summary>
        internal static string mid000551
        {
            get { return ResourceManager.GetString("mid000551", resourceCulture); }
        }

        internal static string mid000552
        {
            get { return ResourceManager.GetString("mid000552", resourceCulture); }
        }

        internal static string mid000553
        {
            get { return ResourceManager.GetString("mid000553", resourceCulture); }
        }

        internal static string mid000554
        {
            get { return ResourceManager.GetString("mid000554", resourceCulture); }
        }

        internal static string mid000555
        {
            get { return ResourceManager.GetString("mid000555", resourceCulture); }
        }

        internal static string mid000557
        {
            get { return ResourceManager.GetString("mid000557", resourceCulture); }
        }

        internal static string mid000558
        {
            get { return ResourceManager.GetString("mid000558", resourceCulture); }
        }

        internal static string mid000559
        {
            get { return ResourceManager.GetString("mid000559", resourceCulture); }
        }

        internal static string mid000564
        {
            get { return ResourceManager.GetString("mid000564", resourceCulture); }
        }

        internal static string mid000565
        {
            get { return ResourceManager.GetString("mid000565", resourceCulture); }
        }

        /// <summary>
        /// Follows the same pattern as the properties above: the key literal must match the name,
        /// and the culture comes from Culture.
        /// </summary>
        internal static string mid000566
        {
            // Like every getter here, this throws MissingManifestResourceException when no
            // "DalveMexData" resource set is found, not even the neutral one.
            get { return ResourceManager.GetString("mid000566", resourceCulture); }
        }
    }
}
