namespace UltraRDP {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal ResourceImages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UltraRDP.ResourceImages", typeof(ResourceImages).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   The close button of the selected tab.
        /// </summary>
        internal static global::System.Drawing.Bitmap close {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("close")));
            }
        }
        
        /// <summary>
        ///   The close button of a tab that is not selected.
        /// </summary>
        internal static global::System.Drawing.Bitmap closebw {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("closebw")));
            }
        }
    }
}
