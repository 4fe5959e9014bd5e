/*
 * Reapplies the localized designer resources to an object that already exists, usually a form or
 * control, for the current thread's UI culture. It first looks for a manifest resource named after
 * the object's full type name, trying the culture-specific name and then the neutral one, and
 * copies every entry into a table. That table only records which keys exist; the values themselves
 * are fetched through a ComponentResourceManager for the same type. Instance fields are collected,
 * walking base types for components, and container controls among them have their layout
 * suspended. Each field is then applied under a resolved name, followed by the host itself, and
 * layouts are resumed at the end. Any exception is swallowed, so a failure part way through leaves
 * the object partly updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Reflection;

namespace ldr
{
    public class ResourceLoader
    {
        public static void load_resources(Object obj)
        {
            try
            {
                // get an object for the current object to be loaded
                Control ctl = obj as Control;
                // The host's SuspendLayout is paired with the ResumeLayout(false) in the inner
                // finally, so it is resumed even when the early returns below are taken.
                if (ctl != null)
                    ctl.SuspendLayout();
                try
                {
                    // 1. get the resource reader stream for the form assembly or for the custom channel, if specified                    
                    Type objType = obj.GetType();
                    MethodInfo objMethod = null;
                    CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
                    // For a type ldr.MainForm under UI culture de-DE, this gives
                    // "ldr.MainForm.de-DE.resources". The fallback below is
                    // "ldr.MainForm.resources". No step through a parent culture such as "de" is
                    // made. The invariant culture has an empty Name, so its first name never
                    // matches a normal resource and the neutral one is used.
                    string resourceName = objType.FullName + "." + uiCulture.Name + ".resources";
                    Stream stream = objType.Assembly.GetManifestResourceStream(resourceName);
                    if (stream == null)
                        stream = objType.Assembly.GetManifestResourceStream(objType.FullName + ".resources");
                    // With no stream at all nothing is applied, and only the host's layout is
                    // resumed.
                    if (stream == null)
                        return;
                    // 2. Get the resource set
                    Hashtable table = new Hashtable();
                    // Disposing the ResourceSet also closes the stream it read.
                    using (ResourceSet resSet = new ResourceSet(stream))
                    {
                        IDictionaryEnumerator enm = resSet.GetEnumerator();
                        while (enm.MoveNext())
                            table.Add(enm.Key, enm.Value);
                    }
                    // An empty resource set counts the same as no resources.
                    if (table.Count == 0)
                        return;
                    // 3. get all the fields with their object type
                    FieldInfo[] fieldInfos;
                    // get all the auto-generated fields, if the type is component, you need to call GetFields so you don't miss any of the fields which are derived from base class
                    if (obj is Component)
                    {
                        // Two passes over the same type chain: the first counts the fields so the
                        // array can be sized exactly, and the second copies them. The walk stops
                        // once the base type reaches Component, so Component's own fields are
                        // never included. For a Form, the chain covers Form, ContainerControl,
                        // ScrollableControl and Control. Non-components get only the fields their
                        // own type declares.
                        int cFields = 0;
                        Type t = objType;
                        while (t != null)
                        {
                            FieldInfo[] fips = t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            cFields += fips.Length;
                            t = t.BaseType;
                            if (t == typeof(Component))
                                break;
                        }
                        fieldInfos = new FieldInfo[cFields];
                        t = objType;
                        cFields = 0;
                        while (t != null)
                        {
                            FieldInfo[] fips = t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            for (int i = 0; i < fips.Length; i++)
                            {
                                fieldInfos[cFields] = fips[i];
                                cFields++;
                            }
                            t = t.BaseType;
                            if (t == typeof(Component))
                                break;
                        }
                    }
                    else
                        fieldInfos = objType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    // 3-1. suspend the layout of container controls
                    for (int i = 0; i < fieldInfos.Length; i++)
                    {
                        FieldInfo fi = fieldInfos[i];
                        // Only reference-type fields can hold a control. The is-test below also
                        // rules out null.
                        if (fi.FieldType.IsClass)
                        {
                            Object objField = fi.GetValue(obj);
                            if (objField != null && objField is Control)
                            {
                                Control ctlField = (Control)objField;
                                // Only controls that have children are suspended. The resume loop
                                // repeats the same test, so suspends and resumes pair up.
                                if (ctlField.Controls.Count > 0)
                                    ctlField.SuspendLayout();
                            }
                        }
                    }
                    // 4. apply all resources
                    ComponentResourceManager resManager = new ComponentResourceManager(objType);
                    for (int i = 0; i < fieldInfos.Length; i++)
                    {
                        FieldInfo fi = fieldInfos[i];
                        // Fields marked NonSerialized and value-type fields are left untouched.
                        if (fi.IsNotSerialized || !fi.FieldType.IsClass)
                            continue;
                        Object val = fi.GetValue(obj);
                        // apply resources for the objects with non-empty name property
                        if (val != null)
                        {
                            // check 'name' property to see if the component is named. if so, use this for resource lookup
                            PropertyInfo pi = val.GetType().GetProperty("Name", typeof(string));
                            string s = null;
                            if (pi != null)
                            {
                                try
                                {
                                    s = (string)pi.GetValue(val, null);
                                }
                                catch
                                {
                                }
                            }
                            // The fallback searches only the properties the host type itself
                            // declares. It looks for a parameterless getter whose declared return
                            // type equals the value's exact runtime type. It calls each such
                            // getter and takes the first property that returns the very same
                            // instance. A property declared as Control therefore never matches a
                            // Button value.
                            if (s == null || s == "")
                            {
                                //fields generated by variable declaration instead of the property declaration, use an alternative way to get name. Control.Tabs is such a case
                                PropertyInfo[] pis = objType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                                for (int j = 0; j < pis.Length; j++)
                                {
                                    objMethod = pis[j].GetGetMethod(true);
                                    if (objMethod != null)
                                    {
                                        if (objMethod.ReturnType == val.GetType() && objMethod.GetParameters().Length == 0)
                                        {
                                            Object propertyValue = objMethod.Invoke(obj, null);
                                            if (propertyValue == val)
                                            {
                                                s = pis[j].Name;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The field name is the last resort: a field button1 whose Name is
                            // empty uses "button1" as its key prefix.
                            if (s == null || s == "")
                                s = fi.Name;
                            if (s != null && s != "")
                            {
                                // This sets every property that has a resource under this prefix,
                                // for example "button1.Text" sets Text.
                                resManager.ApplyResources(val, s);
                                // handle contents
                                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(val);
                                for (int j = 0; j < pdc.Count; j++)
                                {
                                    PropertyDescriptor pd = pdc[j];
                                    // Properties serialized as Content, such as item collections,
                                    // are not set by ApplyResources and are filled item by item
                                    // below.
                                    if (pd.SerializationVisibility == DesignerSerializationVisibility.Content)
                                    {
                                        //one we want, BUT, the issue is the DesignerSerializationVisibility.Hidden which is not enforced, so some of the item should not be loaded
                                        Object content = pd.GetValue(val);
                                        if (content is IList)
                                        {
                                            //it's a sub item collection
                                            for (int n = 0; n < ((IList)content).Count; n++)
                                            {
                                                // For s "comboBox1" and property Items, item 0 uses
                                                // key "comboBox1.Items", item 1 "comboBox1.Items1"
                                                // and item 2 "comboBox1.Items2". The loop runs over
                                                // the list's current count. Resource items beyond
                                                // that count are never added, and items without a
                                                // key keep their value.
                                                string key = s + '.' + pd.Name;
                                                if (n > 0)
                                                    key += n.ToString();
                                                if (table.ContainsKey(key))
                                                {
                                                    Object item = resManager.GetObject(key);
                                                    // Replacing an item by index can fail, for example
                                                    // on a read-only list or an item of the wrong type.
                                                    // Such an item is skipped.
                                                    try
                                                    {
                                                        ((IList)content)[n] = item;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // 4-1. apply all resources for the host obj itself
                    try
                    {
                        // Resources for the host use the "$this" prefix, such as "$this.Text". A
                        // failure here is ignored so the following steps still run.
                        resManager.ApplyResources(obj, "$this");
                    }
                    catch
                    {
                    }
                    // 4-2. handle AutoScaleDimensions for container controls
                    if (table.ContainsKey("$this.AutoScaleDimensions"))
                    {
                        // Only a value boxed as Size is converted to SizeF. Any other value leaves
                        // AutoScaleDimensions as it is. The cast below expects the host to be a
                        // ContainerControl whenever this key exists.
                        Object dimensions = resManager.GetObject("$this.AutoScaleDimensions");
                        if (dimensions is Size)
                            ((ContainerControl)obj).AutoScaleDimensions = new SizeF(((Size)dimensions).Width, ((Size)dimensions).Height);
                    }
                    // 5. resume the layout of container controls
                    for (int i = fieldInfos.Length - 1; i >= 0; i--)
                    {
                        // Walking the fields backwards resumes containers in the reverse of their
                        // suspend order. Each one is resumed without layout and then laid out once
                        // explicitly.
                        FieldInfo fi = fieldInfos[i];
                        if (fi.FieldType.IsClass)
                        {
                            Object objField = fi.GetValue(obj);
                            if (objField != null && objField is Control)
                            {
                                Control ctlField = (Control)objField;
                                if (ctlField.Controls.Count > 0)
                                {
                                    ctlField.ResumeLayout(false);
                                    ctlField.PerformLayout();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The host is resumed with false, so unlike the containers above it gets no
                    // immediate layout pass here.
                    if (obj is Control)
                        ((Control)obj).ResumeLayout(false);
                }
            }
            catch
            {
                // ignore those exceptions, since we really do handle our resources
            }
        }
    }
}
