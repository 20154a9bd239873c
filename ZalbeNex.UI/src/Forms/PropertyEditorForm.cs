/*
 * Edits an object in a property grid that sees only a chosen list of its properties. The caller
 * fills Properties and may call ExceptProperties, then sets EditedObject; that setter wraps the
 * object in a descriptor holding the properties left at that moment. The grid reads those
 * properties through the wrapper, and the wrapper hands the object itself back as their owner. Any
 * change to Properties or the exceptions must therefore come before EditedObject is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// Edits an object's properties in a property grid: those of Properties, but the ones whose
    /// names are excepted.
    /// </summary>
    public class PropertyEditorForm : DialogBaseForm
    {
        private readonly List<string> _exceptPropertyNames;
        private readonly PropertyGrid _propertyGrid;

        public PropertyEditorForm(params string[] exceptPropertyNames)
        {
            // A copy, so ExceptProperties can add names later; with no arguments it starts empty.
            _exceptPropertyNames = exceptPropertyNames.ToList();
            Properties = new List<PropertyDescriptor>();
            _propertyGrid = new PropertyGrid { Name = "propertyGrid", Dock = DockStyle.Fill, ToolbarVisible = false };
            var okButton = new Button { Name = "okButton", Text = "OK" };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена" };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(_propertyGrid);
            Controls.Add(buttons);
            // Putting the grid at the front of the z-order makes it docked last, so it fills only
            // the space the bottom-docked buttons leave.
            _propertyGrid.BringToFront();
            // Enter clicks OK and Escape clicks Cancel, both ending the dialog through the base
            // handlers.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(400, 360);
        }

        /// <summary>
        /// The properties that may be edited.
        /// </summary>
        public List<PropertyDescriptor> Properties { get; set; }

        /// <summary>
        /// The properties shown: Properties, but the excepted ones.
        /// </summary>
        public IEnumerable<PropertyDescriptor> EditedProperties
        {
            // Runs again on every enumeration, so it reflects later exceptions; names match
            // exactly, case included.
            get { return Properties.Where(p => !_exceptPropertyNames.Contains(p.Name)); }
        }

        /// <summary>
        /// Excepts more properties.
        /// </summary>
        public void ExceptProperties(IEnumerable<string> names)
        {
            _exceptPropertyNames.AddRange(names);
        }

        /// <summary>
        /// The object edited: its edited properties, shown alone.
        /// </summary>
        public object EditedObject
        {
            get { return ((EditedPropertiesDescriptor)_propertyGrid.SelectedObject).Instance; }
            // The list of properties is taken once here; later exceptions do not reach the grid
            // until the object is set again.
            set { _propertyGrid.SelectedObject = new EditedPropertiesDescriptor(value, EditedProperties); }
        }

        /// <summary>
        /// An object as the grid shows it: only the edited properties.
        /// </summary>
        private class EditedPropertiesDescriptor : CustomTypeDescriptor
        {
            private readonly PropertyDescriptorCollection _properties;

            public EditedPropertiesDescriptor(object instance, IEnumerable<PropertyDescriptor> properties)
                : base(TypeDescriptor.GetProvider(instance).GetTypeDescriptor(instance))
            {
                Instance = instance;
                _properties = new PropertyDescriptorCollection(properties.ToArray());
            }

            public object Instance { get; private set; }

            public override PropertyDescriptorCollection GetProperties()
            {
                return _properties;
            }

            /// <summary>
            /// The attribute filter is ignored; the grid gets the same properties either way.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return _properties;
            }

            /// <summary>
            /// Makes the grid read and write the property values on the edited object itself.
            /// </summary>
            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return Instance;
            }
        }
    }
}
