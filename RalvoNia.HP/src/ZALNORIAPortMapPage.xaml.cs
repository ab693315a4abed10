/*
 * Builds a map of the device's audio jacks from WPF controls created in code. There is one titled
 * grid per panel position, and in those grids one button per jack of the selected schema, styled
 * by connector and colour, with a localized tooltip and, where several device types are offered, a
 * context menu to pick one. The constructor reads the port map and schema index, checks storage
 * for a combo jack pair, then builds panels, jacks and menus, each step relying on the one before.
 * A SelectedConfig change rebuilds jacks and menus inside the existing grids, and jack-sense
 * events reset each button's enabled state from jack presence.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorneMex;
using System.Collections.ObjectModel;
using TorneMex.Interfaces;

namespace RalvoNia.HP
{
    /// <summary>
    /// Interaction logic for ZALNORIAPortMapPage.xaml, 
    /// this page is binded with the Model of the instance of the ZALNORIAPortMap class (not declared as static). 
    /// To get the reference of the corresponding instance an object provider is used.
    /// </summary>
    public partial class ZALNORIAPortMapPage : UserControl
    {
        /// <summary>
        /// Shared port map from the object provider; every builder reads its SchemaConfig,
        /// PanelPosition and SelectedConfig.
        /// </summary>
        private ZALNORIAPortMap _ZALNORIAPortMap;
        private IStorageCtrl _RawStorageCtrl;
        /// <summary>
        /// Read from SelectedConfig before the first build; it changes only when SelectedConfig
        /// reports a different value.
        /// </summary>
        private int _SchemaIndex;

        /// <summary>
        /// Port numbers of the combo jack pair read from storage and compared against
        /// ZALNORIAJackInfo.Port; they mean something only while bComboJack is true, and otherwise
        /// both stay 0.
        /// </summary>
        private int[] nComboPort = new int[2];
        /// <summary>
        /// JackGridArray[i] is the grid for PanelPosition[i]; ZALNORIAJackInfo.Panel indexes into it.
        /// </summary>
        private ObservableCollection<Grid> JackGridArray;
        /// <summary>
        /// Every jack button from the last CreateJacks pass, in creation order; context menus and
        /// jack-sense updates walk this list, and RefreshJacks clears it before rebuilding.
        /// </summary>
        private ObservableCollection<Button> JackButtonArray;
        /// <summary>
        /// Set only when the storage read in DetectComboJack succeeds; it turns on the headset
        /// tooltip for the two ports in nComboPort.
        /// </summary>
        private bool bComboJack = false;

        public ZALNORIAPortMapPage()
        {
            JackGridArray = new ObservableCollection<Grid>();
            JackButtonArray = new ObservableCollection<Button>();

            this.InitializeComponent();
            try
            {
                // The page is tied to the enumerator's portMap instance, and its SelectedConfig at
                // this moment picks the schema the first build shows.
                _ZALNORIAPortMap = ObjectProvider.Instance.ZALNORIADeviceEnumerator.portMap;
                _SchemaIndex = _ZALNORIAPortMap.SelectedConfig;

                // Order matters: the combo pair must be known before jacks get tooltips, grids
                // must exist before jacks are placed into JackGridArray, and buttons must exist
                // before menus are attached to them.
                DetectComboJack();
                CreateJackPanels();
                CreateJacks();
                InitContextMenuForJacks();

                // The PortConfiguration configuration of device is observable
                _ZALNORIAPortMap.PropertyChanged += new PropertyChangedEventHandler(_ZALNORIAPortMap_PropertyChanged);

            }
            catch (Exception e1)
            {
                // A failure is only logged; the page keeps whatever was built so far and, when the
                // throw comes before the subscription, never reacts to schema changes.
                App.Log(e1);
            }
        }

        // Event receiver for the configuration changed
        void _ZALNORIAPortMap_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedConfig")
            {
                // Other property names are ignored, and a notification that repeats the current
                // index does no rebuild.
                if (_SchemaIndex != _ZALNORIAPortMap.SelectedConfig)
                {

                    _SchemaIndex = _ZALNORIAPortMap.SelectedConfig;
                    RefreshJacks();
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        // when two jacks are availalbe and HW supports combo jacks
        private void DetectComboJack()
        {
            // The param key names the stored pair; data starts as a boxed 0 and is replaced
            // through the out parameter.
            string param = "Config_Combojackpair";
            string sGuid = "";
            byte[] baConfigIndexComboJackPair = new byte[2];
            object data = 0;

            // Reads the pair from system configuration storage for the UI app under an empty GUID;
            // a result of 0 counts as success, and any other result leaves combo support off.
            _RawStorageCtrl = new _StorageCtrl() as IStorageCtrl;
            int result = _RawStorageCtrl.GetStorageBinary(ZALNORIA_EStorage_Settings.ZALNORIA_eSYSTEM_CONFIG, ZALNORIA_EApp.ZALNORIA_eApp_UI, sGuid, param, out data);
            if (result == 0)
            {
                // HW supports Combo Jack
                bComboJack = true;
                // The cast and the two index reads throw if the data is not a byte array of at
                // least two bytes; the constructor's catch then logs it, and no panels or jacks
                // are built.
                baConfigIndexComboJackPair = (byte[])data;

                nComboPort[0] = Convert.ToInt32(baConfigIndexComboJackPair[0]);
                nComboPort[1] = Convert.ToInt32(baConfigIndexComboJackPair[1]);
            }
        }

        // Create Grid panel which will be like:
        //      StackPanel
        //          | - TextBlock
        //          | - Grid
        private void CreateJackPanels()
        {
            // Nothing is built unless the port map has at least one schema and one panel position;
            // without grids CreateJacks returns early and the page shows no jacks.
            if (_ZALNORIAPortMap != null && _ZALNORIAPortMap.SchemaConfig.Count > 0)
            {
                if (_ZALNORIAPortMap.PanelPosition != null && _ZALNORIAPortMap.PanelPosition.Count > 0)
                {
                    try
                    {
                        string panelName = "";
                        int index = 0;
                        // index advances once per panel, on the grid name, so PortMapPanel_0 and
                        // PortMapGrid_0 belong to the first PanelPosition entry, and JackGridArray
                        // keeps the same order as PanelPosition.
                        foreach (PanelInfo panelInfo in _ZALNORIAPortMap.PanelPosition)
                        {
                            StackPanel stackPanel = new StackPanel();
                            stackPanel.Orientation = Orientation.Vertical;
                            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                            panelName = "PortMapPanel_" + Convert.ToString(index);
                            stackPanel.Name = panelName;
                            stackPanel.Margin = new Thickness(0, 15, 0, 0);


                            TextBlock panelNameTextBlock = new TextBlock();
                            panelNameTextBlock.SetBinding(TextBlock.TextProperty, BindingHelper.Instance.CreateStringBinding(panelInfo.LocPanelPosition));
                            panelNameTextBlock.FontSize = 12;
                            panelNameTextBlock.TextWrapping = TextWrapping.Wrap;
                            panelNameTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            panelNameTextBlock.Style = Application.Current.FindResource("TextBlockStyle1") as Style;
                            stackPanel.Children.Add(panelNameTextBlock);

                            Grid grid = new Grid();
                            panelName = "PortMapGrid_" + Convert.ToString(index++);
                            grid.Name = panelName;
                            grid.HorizontalAlignment = HorizontalAlignment.Center;

                            ColumnDefinition colDef = null;
                            RowDefinition rowDef = null;
                            // Cols and Rows only give the grid auto-sized tracks; jacks later pick
                            // their cell with Grid.SetColumn and Grid.SetRow, so Cols 3 and Rows 2
                            // give six cells.
                            for (int i = 0; i < panelInfo.Cols; i++)
                            {
                                colDef = new ColumnDefinition();
                                colDef.Width = new GridLength(i, GridUnitType.Auto);
                                grid.ColumnDefinitions.Add(colDef);
                            }

                            for (int j = 0; j < panelInfo.Rows; j++)
                            {
                                rowDef = new RowDefinition();
                                rowDef.Height = new GridLength(j, GridUnitType.Auto);
                                grid.RowDefinitions.Add(rowDef);
                            }

                            JackGridArray.Add(grid);
                            stackPanel.Children.Add(grid);
                            this.Panel_JackPanels.Children.Add(stackPanel);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception stops further panels from being added but keeps those
                        // already added, so JackGridArray can be shorter than PanelPosition, and
                        // jacks that point at missing panels are skipped.
                        App.Log(e);
                    }
                }

            }
        }


        private void CreateJacks()
        {
            // Relies on _SchemaIndex being a valid index into SchemaConfig; an empty SchemaConfig
            // or a schema with no jacks builds nothing.
            if (_ZALNORIAPortMap.SchemaConfig.Count <= 0)
            {
                return;
            }

            if ((null != _ZALNORIAPortMap.SchemaConfig[_SchemaIndex].Jack) && (_ZALNORIAPortMap.SchemaConfig[_SchemaIndex].Jack.Count > 0))
            {
                if (JackGridArray.Count <= 0)
                {
                    return;
                }

                // The jacks will be created by using the new Schema if there were any available 

                StackPanel sPanel = null;

                string sPanelName = "";
                double nMargin = 0;

                string strDataTemplate = "";
                foreach (ZALNORIAJackInfo jackInfo in _ZALNORIAPortMap.SchemaConfig[_SchemaIndex].Jack)
                {
                    // Jacks whose Panel falls outside JackGridArray are skipped; for example,
                    // Panel 2 with only two grids is not shown.
                    if (jackInfo.Panel >= 0 && jackInfo.Panel < JackGridArray.Count)
                    {
                        sPanel = new StackPanel();

                        // Only jacks after the first column get a 15-unit left gap, which spaces
                        // the buttons within a row.
                        nMargin = jackInfo.Col > 0 ? 15 : 0;
                        sPanel.Margin = new Thickness(nMargin, 5, 0, 5);

                        sPanel.Orientation = Orientation.Vertical;

                        sPanelName = "Panel_Port" + Convert.ToString(jackInfo.Port);
                        sPanel.Name = sPanelName;

                        sPanel.HorizontalAlignment = HorizontalAlignment.Center;

                        Button portBtn = new Button();

                        portBtn.Style = Application.Current.TryFindResource("JacksButton") as Style;

                        // Tooltip id precedence, from lowest to highest: the port's device type
                        // id, HEADSET as the schema's device, membership in the combo pair, and
                        // finally SUB in the schema's localized device id, which overrides all the
                        // others.
                        string sDevString = jackInfo.portObj.DeviceTypeNameLocId;
                        if (jackInfo.Dev[_SchemaIndex].ToString().ToUpper() == "HEADSET")
                            sDevString = "IDS_JACK_HEADSET";

                        // check to know if the port pair is combo jacks
                        if (bComboJack)
                        {
                            if (nComboPort[0] == jackInfo.Port || nComboPort[1] == jackInfo.Port)
                                sDevString = "IDS_JACK_HEADSET";
                        }

                        if (jackInfo.DevLocID[_SchemaIndex].ToString().ToUpper() == "SUB")
                            sDevString = "IDS_SPK_LFE_TXT";

                        // portBtn_MouseEnter later reads this binding back and compares its XPath
                        // with the port's device type id.
                        portBtn.SetBinding(ToolTipProperty, BindingHelper.Instance.CreateStringBinding(sDevString));

                        // Grey is the fallback. Only combo connectors get a colour template and
                        // S/PDIF connectors get their own; every other connector type, and an
                        // unknown, undefined or unlisted colour, stays grey.
                        strDataTemplate = "JacksButton_DataTemplate_Grey";

                        if (jackInfo.portObj.JackConnType == EIDTJackConnector.ZALNORIA_JACK_CONN_COMBO)
                            {
                            switch (jackInfo.Color)
                            {
                                case EIDTJackColor.ZALNORIA_COLOR_UNKNOWN:
                                case EIDTJackColor.ZALNORIA_COLOR_UNDEFINED:
                                default:
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_BLACK:
                                strDataTemplate = "JacksButton_DataTemplate_Black";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_BLUE:
                                strDataTemplate = "JacksButton_DataTemplate_Blue";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_GREEN:
                                strDataTemplate = "JacksButton_DataTemplate_Green";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_GRAY:
                                strDataTemplate = "JacksButton_DataTemplate_Grey";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_ORANGE:
                                strDataTemplate = "JacksButton_DataTemplate_Orange";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_PINK:
                                strDataTemplate = "JacksButton_DataTemplate_Pink";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_VIOLET:
                                strDataTemplate = "JacksButton_DataTemplate_Violet";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_RED:
                                strDataTemplate = "JacksButton_DataTemplate_Red";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_WHITE:
                                strDataTemplate = "JacksButton_DataTemplate_White";
                                break;
                            case EIDTJackColor.ZALNORIA_COLOR_YELLOW:
                                strDataTemplate = "JacksButton_DataTemplate_Yellow";
                                break;
                            }
                        }
                        else
                        {
                            if (jackInfo.portObj.JackConnType == EIDTJackConnector.ZALNORIA_JACK_CONN_SPDIF)
                            {
                                strDataTemplate = "JacksButton_DataTemplate_SPDIF";
                            }
                        }

                        if (!string.IsNullOrEmpty(strDataTemplate))
                        {
                            portBtn.ContentTemplate = Application.Current.TryFindResource(strDataTemplate) as DataTemplate;
                        }
                        
                        // For testing button usability it needs to be enabled and ToolTip must be shown on disabled
                        if (jackInfo.portObj.JackType == EIDTJackType.ZALNORIA_JACK_TYPE_DISABLED || jackInfo.portObj.JackPresence == true)
                            portBtn.IsEnabled = true;

                        // The tooltip stays visible on disabled buttons, and the final enabled
                        // state follows jack presence, so absent jacks still explain themselves on
                        // hover.
                        ToolTipService.SetShowOnDisabled(portBtn, true);
                        portBtn.IsEnabled = jackInfo.portObj.JackPresence;

                        // The tag carries the jack info to the mouse-enter, context menu and
                        // jack-sense handlers.
                        portBtn.Tag = jackInfo;
                        // One subscription per port, however often the jacks are rebuilt.
                        jackInfo.portObj.JackSenseChanged -= new EventHandler(JackSenceHandler);
                        // Removing a freshly created delegate works because delegates to the same
                        // method on the same page compare equal.
                        jackInfo.portObj.JackSenseChanged += new EventHandler(JackSenceHandler);
                        // MouseEnter has no matching removal, but each rebuild creates new
                        // buttons, so handlers do not pile up on one button.
                        portBtn.MouseEnter += new System.Windows.Input.MouseEventHandler(portBtn_MouseEnter);

                        sPanel.Children.Add(portBtn);
                        JackButtonArray.Add(portBtn);
                        // Each jack goes into its panel's grid at its Col and Row; WPF clamps a
                        // row or column beyond the defined tracks to the last one.
                        JackGridArray[jackInfo.Panel].Children.Add(sPanel);
                        Grid.SetColumn(sPanel, jackInfo.Col);
                        Grid.SetRow(sPanel, jackInfo.Row);
                    }

                }
            }
        }

        private void RefreshJacks()
        {
            foreach (Grid grid in JackGridArray)
            {
                // Only jack contents are cleared; the panel grids, their titles and their order
                // stay, so CreateJacks can refill them for the new _SchemaIndex.
                grid.Children.Clear();
            }
            JackButtonArray.Clear();

            CreateJacks();
            InitContextMenuForJacks();
        }

        void portBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Button)
            {
                Button portBtn = sender as Button;
                ZALNORIAJackInfo jack = portBtn.Tag as ZALNORIAJackInfo;
                // CreateJacks binds ToolTip on every button before it can receive mouse events, so
                // this expression exists for those buttons.
                BindingExpression bindingExpression = portBtn.GetBindingExpression(ToolTipProperty);

                // Runs on each hover and re-applies the tooltip for the current _SchemaIndex; a
                // SUB jack is rebound to the subwoofer text and nothing else is checked.
                if (jack.DevLocID[_SchemaIndex].ToString().ToUpper() == "SUB")
                {
                    BindingOperations.ClearBinding(portBtn, ToolTipProperty);
                    portBtn.SetBinding(ToolTipProperty, BindingHelper.Instance.CreateStringBinding("IDS_SPK_LFE_TXT"));
                    return;
                }


                // When the binding already points at the device type id nothing changes. Otherwise
                // combo-pair ports keep their text and the rest are rebound, so a HEADSET jack
                // bound to IDS_JACK_HEADSET is rebound to the same id on every hover.
                if (!object.Equals(bindingExpression.ParentBinding.XPath, jack.portObj.DeviceTypeNameLocId))
                {
                    // check to know if the port pair is combo jacks
                    if (bComboJack)
                    {
                        if (nComboPort[0] == jack.Port || nComboPort[1] == jack.Port)
                            return;
                    }

                    BindingOperations.ClearBinding(portBtn, ToolTipProperty);

                    if (jack.Dev[_SchemaIndex].ToString().ToUpper() == "HEADSET")
                        portBtn.SetBinding(ToolTipProperty, BindingHelper.Instance.CreateStringBinding("IDS_JACK_HEADSET"));
                    else
                        portBtn.SetBinding(ToolTipProperty, BindingHelper.Instance.CreateStringBinding(jack.portObj.DeviceTypeNameLocId));
                }
            }
        }

        private void InitContextMenuForJacks()
        {
            // Menus are attached only after CreateJacks fills JackButtonArray; buttons without a
            // jack-info tag get none.
            if (JackButtonArray.Count > 0)
            {
                ZALNORIAJackInfo jackInfo = null;
                foreach (Button portBtn in JackButtonArray)
                {
                    if (portBtn.Tag is ZALNORIAJackInfo)
                    {
                        jackInfo = portBtn.Tag as ZALNORIAJackInfo;
                        CreateContextMenu(portBtn, jackInfo);
                    }
                }
            }
        }
        

        // Dynamic creation of context menu:
        // Creates the jack device type selection context menu when there is more than one available device type
        private void CreateContextMenu(Button portBtn, ZALNORIAJackInfo schemaJackInfo)
        {
            // The menu's tag holds the jack info, so the visibility and click handlers can read
            // and write its DevListSelected.
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
            contextMenu.IsVisibleChanged += new DependencyPropertyChangedEventHandler(contextMenu_IsVisibleChanged);
            contextMenu.Tag = schemaJackInfo;

            contextMenu.Style = Application.Current.TryFindResource("ContextMenu_JackDevType") as Style;
            contextMenu.ItemContainerStyle = Application.Current.TryFindResource("MenuItem_JackDevType") as Style;

            // Items come from DevLocID in order, capped at the count of true entries in
            // FromLayoutFlag wherever those sit; flags {true, false, true} with four ids give two
            // items, the first two ids.
            int index = 0;
            int numTrue = 0;

            // Count needed to limit the number of menu items
            foreach (bool fromLayoutFlag in schemaJackInfo.FromLayoutFlag)
            {
                if (fromLayoutFlag == true)
                {
                    numTrue++;
                }
            }

            foreach (string sDevLocId in schemaJackInfo.DevLocID)
            {
                MenuItem menuItem = new MenuItem();

                menuItem.SetBinding(MenuItem.HeaderProperty, BindingHelper.Instance.CreateStringBinding(sDevLocId));
                menuItem.Click += new RoutedEventHandler(menuItem_Click);

                if (index == schemaJackInfo.DevListSelected)
                    menuItem.IsChecked = true;
                else
                    menuItem.IsChecked = false;

                contextMenu.Items.Add(menuItem);

                index++;

                // The check follows the add, so even when numTrue is 0 the first id gets an item:
                // index becomes 1, meets 0, and the loop stops.
                if (index >= numTrue)
                {
                    break;
                }
            }
   
   

            // A single choice gives no menu; numTrue of 0 or 1 leaves the button without a context
            // menu.
            if (contextMenu.Items.Count > 1)
            {
                portBtn.ContextMenu = contextMenu;
            }
        }
        

        void contextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each time the menu opens, the checkmarks are rebuilt from DevListSelected, so a
            // selection made since the menu was built is shown.
            if (e.NewValue is bool && (bool)e.NewValue == true)
            {
                ContextMenu contextMenu = sender as ContextMenu;

                ZALNORIAJackInfo jackInfo = contextMenu.Tag as ZALNORIAJackInfo;

                int index = 0;
                foreach (MenuItem menuItem in contextMenu.Items)
                {
                    if (index == jackInfo.DevListSelected)
                        menuItem.IsChecked = true;
                    else
                        menuItem.IsChecked = false;
                    index++;
                }
            }
        }

        void menuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            ZALNORIAJackInfo jackInfo = contextMenu.Tag as ZALNORIAJackInfo;
            // Stores the clicked item's position as the jack's selected device index; the
            // checkmarks follow the next time the menu opens.
            jackInfo.DevListSelected = contextMenu.Items.IndexOf(menuItem);
        }

        private void JackSenceHandler(object sender, EventArgs e)
        {
            // Any port's jack-sense event refreshes every button, not only the sender's, pausing
            // 100 ms before reading each jack's presence again.
            if (JackButtonArray.Count > 0)
            {
                ZALNORIAJackInfo jackInfo = null;
                foreach (Button portBtn in JackButtonArray)
                {
                    if (portBtn.Tag is ZALNORIAJackInfo)
                    {
                        jackInfo = portBtn.Tag as ZALNORIAJackInfo;
                        Thread.Sleep(100);
                        portBtn.IsEnabled = jackInfo.portObj.JackPresence;
                    }
                }
            }
        }
    }
}
