/*
 * Builds a WPF window that hosts the mouse page without a XAML view. It sets the shared current
 * device, then builds by hand the controls whose binding paths and command paths resolve against
 * the MouseVM set as DataContext. It registers a hidden busy check box by name, and ties page
 * Loaded and Unloaded to the view model.
 */
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Unity;

namespace MouseVMHost
{
    /// <summary>
    /// Does the host's part for the mouse page: the current device, the page's control and a window holding it
    /// </summary>
    public class Program
    {
        /// <summary>
        /// WPF needs the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Set before any view model is built, since NewMouseSensitivityStageViewModel reads
            // this shared setting in its constructor.
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = new DeviceInfo() { Handle = 1, ProductId = 1556, EditionId = 0 };

            CheckBox busyCheckBox = new CheckBox() { Content = "Busy", Visibility = Visibility.Hidden };
            UserControl control = new UserControl();
            // RegisterName needs a name scope on the element, and a control built in code has none
            // until one is set.
            NameScope.SetNameScope(control, new NameScope());
            control.RegisterName("customizeTabBusyAnimation", busyCheckBox);

            ComboBox profiles = new ComboBox() { DisplayMemberPath = "ProfileNameLocal" };
            // A plain path binds to the inherited DataContext, which is the MouseVM set further
            // down.
            profiles.SetBinding(ItemsControl.ItemsSourceProperty, "GetProfileList");
            profiles.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedProfile") { Mode = BindingMode.TwoWay });
            TextBox newName = new TextBox();
            Button rename = CommandButton("Rename", "EditProfileCommand");
            // The source is given here because the rename text lives in the TextBox, not in the
            // DataContext.
            rename.SetBinding(ButtonBase.CommandParameterProperty, new Binding("Text") { Source = newName });

            StackPanel panel = new StackPanel();
            panel.Children.Add(profiles);
            panel.Children.Add(CommandButton("Add", "AddProfileCommand"));
            panel.Children.Add(CommandButton("Duplicate", "DuplicateProfileCommand"));
            panel.Children.Add(CommandButton("Delete", "DeleteProfileCommand"));
            panel.Children.Add(newName);
            panel.Children.Add(rename);
            panel.Children.Add(busyCheckBox);
            control.Content = panel;

            MouseVM mouseVM = new MouseVM(control, busyCheckBox, new UnityContainer());
            control.DataContext = mouseVM;
            // The load and unload hooks follow the control's life in the window, not the view
            // model's construction.
            control.Loaded += (sender, e) => mouseVM.LoadNewMouseSensitivityStage();
            control.Unloaded += (sender, e) => mouseVM.Unload();
            // Run blocks until the window closes.
            new Application().Run(new Window() { Title = "Mouse", Width = 300, SizeToContent = SizeToContent.Height, Content = control });
        }

        /// <summary>
        /// Makes a button whose Command binds to the named path on the inherited DataContext.
        /// </summary>
        private static Button CommandButton(string content, string commandPath)
        {
            Button button = new Button() { Content = content };
            button.SetBinding(ButtonBase.CommandProperty, commandPath);
            return button;
        }
    }
}
