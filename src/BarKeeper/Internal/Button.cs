using System;

using BarKeeper.Interfaces.Exceptions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace torneTec.SystemDesk.Components.BarKeeper.Internal
{
  /// <summary>
  /// The BarKeeper button implementation is hidden by the Button, StandardButton, EditButton and ComboBoxButton internal.classes.
  /// This class contains the base class the Button, which manages all buttons in the software.
  /// </summary>
  internal class Button : IButton
  {
    /// <summary>
    /// Only the fields for the button's own kind are filled: toolbarItem for StandardButton,
    /// repositoryComboBox and comboBoxItem for ComboBoxButton, and repositoryEditButton and
    /// editButtonItem for other EditButtons. The remaining fields stay null.
    /// </summary>
    private RepositoryItemTextEdit repositoryEditButton;
    private BarButtonItem toolbarItem;
    private BarEditItem editButtonItem;
    private RepositoryItemComboBox repositoryComboBox;
    private BarEditItem comboBoxItem;
    
    private string name;
    private IGuiCommand accessGuiCommand;

    /// <summary>
    /// This is the access to the Button toolbar item.
    /// </summary>
    public BarButtonItem ToolbarItem
    {
      get
      {
        return this.toolbarItem;
      }
    }

    /// <summary>
    /// This is the access to the button toolbar item
    /// </summary>
    public BarEditItem EditButtonItem
    {
      get
      {
        return this.editButtonItem;
      }
    }

    /// <summary>
    /// This is the access to the Button.
    /// </summary>
    public RepositoryItemComboBox RepositoryComboBox
    {
      get
      {
        return this.repositoryComboBox;
      }
    }

    /// <summary>
    /// This is the access to the ComboBox button toolbar item.
    /// </summary>
    public BarEditItem ComboBoxItem
    {
      get
      {
        return this.comboBoxItem;
      }
    }   

    /// <summary>
    /// This is the constructor of the button class.
    /// </summary>
    /// <param name="name">Parameter name for the button.</param>
    /// <param name="guiCommand">Parameter guiCommand for the button.</param>
    protected Button(string name, IGuiCommand guiCommand)
    {
      // While this base constructor runs, the runtime type is already the derived class, so these
      // type tests choose which item to build. A subclass that is neither StandardButton nor
      // EditButton gets no item, no name and no command.
      if (this is StandardButton)
      {
        //create the toolbar item/button
        this.toolbarItem = new BarButtonItem();

        //set an unique id
        this.toolbarItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();

        //save unique button name for access reasons
        this.name = name;

        //link the GUICommand to the button
        this.GuiCommand = guiCommand;

        //add button to the global toolbar manager
        BarKeeperPart.GlobalBarManager.Items.Add(this.toolbarItem);
        
      }
      else if (this is EditButton)
      {
        EditButton editButton = this.CastToEditButton();
        // ComboBoxButton derives from EditButton, so it has to be tested before the plain edit
        // field branch.
        if(editButton is  ComboBoxButton)
        {
          //create the repository combobox
          this.repositoryComboBox = new RepositoryItemComboBox();
          // With the text editor hidden, the value can only be picked from the drop-down list and
          // cannot be typed.
          this.repositoryComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
          //add the combobox to the global repository 
          BarKeeperPart.GlobalBarManager.RepositoryItems.Add(repositoryComboBox);
          //create the toolbar item/combobox
          this.comboBoxItem = new BarEditItem();
          //link the repository combobox to the combabox toolbar item 
          this.comboBoxItem.Edit = repositoryComboBox;
          //set an unique id
          this.comboBoxItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();       
        
          // The caption paint style shows the command caption next to the editor.
          this.comboBoxItem.PaintStyle = BarItemPaintStyle.Caption;
        
          this.name = name;

          // The GuiCommand setter writes into comboBoxItem, so the item must exist first. The item
          // is added to the manager only once it is fully set up.
          this.GuiCommand = guiCommand;

          //add button to the global toolbar manager
          BarKeeperPart.GlobalBarManager.Items.Add(this.comboBoxItem);
 
        }
        else
        {
          //create the repository edit button
          this.repositoryEditButton = new RepositoryItemTextEdit();
        
          //add the edit button to the global repository 
          BarKeeperPart.GlobalBarManager.RepositoryItems.Add(repositoryEditButton);

          //create the toolbar item/edit button
          this.editButtonItem = new BarEditItem();
          //link the repository edit button to the edit button toolbar item 
          this.editButtonItem.Edit = repositoryEditButton;
          //set an unique id
          this.editButtonItem.Id = BarKeeperPart.GlobalBarManager.GetNewItemId();       
        
          this.editButtonItem.PaintStyle = BarItemPaintStyle.Caption;
        
          this.name = name;

          this.GuiCommand = guiCommand;

          //add button to the global toolbar manager
          BarKeeperPart.GlobalBarManager.Items.Add(this.editButtonItem);
        }
        
      }
      
    }

    /// <summary>
    /// This method to cast a edit button to the edit button 
    /// the cast object is a subset of class Button
    /// </summary>
    /// <returns>The edit button object</returns>
    private EditButton CastToEditButton()
    {
      EditButton editButton = this as EditButton;
      return editButton;
    }

    #region IButton Members

    /// <summary>
    /// Attribute to get or set the name of the button.
    /// </summary>
    public string Name
    {
      get
      {
        return this.name;
      }
      set
      {
        // A null name is ignored. Only this field changes; the DevExpress item name and the key
        // under which Buttons stores the button keep their old values.
        if (value != null)
        {
          this.name = value;
        }

      }
    }

    /// <summary>
    /// This is a torneTec XIL LabMonkey mechanism for a decoupling GUI object.
    /// The IGuiCommand is a decoupling point to the implementation of the GUI in front of the Service Lab.
    /// </summary>
    public IGuiCommand GuiCommand
    {
      // The value must not be null, because its members are read at once. Each assignment first
      // drops the click or change subscription of the one before, so it is held at most once.
      set
      {
        if (this is StandardButton)
        {
          accessGuiCommand = value;
          this.toolbarItem.Name = accessGuiCommand.Name;
          this.toolbarItem.Caption = accessGuiCommand.Caption;
          this.toolbarItem.Hint = accessGuiCommand.TooltipText;
          this.toolbarItem.Description = accessGuiCommand.Description;
          
          // Only standard buttons take an icon. A command without one leaves ImageIndex unchanged.
          if (accessGuiCommand.Icon != null)
          {
            // The counter is incremented before the image is added, so ImageIndex points at the
            // new image only while IconImageListCounter equals the index of the last image in
            // IconImageList.
            AddIconToImageList(accessGuiCommand.Icon);
            //set the button index of the imagelist as mandatory for the iconset.
            this.toolbarItem.ImageIndex = BarKeeperPart.IconImageListCounter;
          }

          // Without a handler the item is still created and shown, but a click does nothing.
          this.toolbarItem.ItemClick -= new DevExpress.XtraBars.ItemClickEventHandler(this.ToolbarItem_ItemClick);
          if (accessGuiCommand.EventHasHandler)
          {
            //add the toolbar handler explicit then set the delegate pointer and assiggn it to the button
            this.toolbarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolbarItem_ItemClick);
          }

          //set the button shortcut keys
          this.toolbarItem.ItemShortcut = new BarShortcut(accessGuiCommand.Shortcuts);

          //set the button status (enabled/disabled)
          this.toolbarItem.Enabled = accessGuiCommand.Enabled;
        }
        else if (this is EditButton)
        {
          EditButton editButton = this.CastToEditButton();
          if(editButton is ComboBoxButton)
          {
            accessGuiCommand = value;
            this.comboBoxItem.Name = accessGuiCommand.Name;
            this.comboBoxItem.Caption = accessGuiCommand.Caption;
            this.comboBoxItem.Hint = accessGuiCommand.TooltipText;
            this.comboBoxItem.Description = accessGuiCommand.Description;

            this.comboBoxItem.EditValueChanged -= new EventHandler(this.ComboBoxItem_EditValueChanged);
            if (accessGuiCommand.EventHasHandler)
            {
              this.comboBoxItem.EditValueChanged += new EventHandler(this.ComboBoxItem_EditValueChanged);
            }

            //set the button shortcut keys
            this.comboBoxItem.ItemShortcut = new BarShortcut(accessGuiCommand.Shortcuts);

            //set the button status (enabled/disabled)
            this.comboBoxItem.Enabled = accessGuiCommand.Enabled;

          }
          else
          {
            accessGuiCommand = value;
            this.editButtonItem.Name = accessGuiCommand.Name;
            this.editButtonItem.Caption = accessGuiCommand.Caption;
            this.editButtonItem.Hint = accessGuiCommand.TooltipText;
            this.editButtonItem.Description = accessGuiCommand.Description;

            this.editButtonItem.EditValueChanged -= new EventHandler(this.EditButtonItem_EditValueChanged);
            if (accessGuiCommand.EventHasHandler)
            {
              //add the toolbar handler explicit then set the delegate pointer and assiggn it to the button
              this.editButtonItem.EditValueChanged += new EventHandler(this.EditButtonItem_EditValueChanged);
            }

            //set the button shortcut keys
            this.editButtonItem.ItemShortcut = new BarShortcut(accessGuiCommand.Shortcuts);

            //set the button status (enabled/disabled)
            this.editButtonItem.Enabled = accessGuiCommand.Enabled;
          }
        }
      }

      get
      {
        return this.accessGuiCommand;
      }
    }

    /// <summary>
    /// This is the event handler for toolbar items (o.e. Button) managed explicit in the BarKeeper toolbar
    /// decoupling class.
    /// The handling mechanism explicit forward the GUI decoupling mechanism for the exclusive user event handling    
    /// </summary>
    /// <param name="sender">System.Object type param containing the data</param>
    /// <param name="e">System.EventArgs type param containing the global arguments</param>
    private void ToolbarItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // The DevExpress click arguments are dropped, and the command always receives
      // EventArgs.Empty.
      this.accessGuiCommand.CallPrimaryEventHandler(EventArgs.Empty);
    }

    /// <summary>
    /// This is the event handler for toolbar items (o.e. Edit button) managed explicit in the BarKeeper toolbar
    /// decoupling class.
    /// The handling mechanism explicit forward the GUI decoupling mechanism for the exclusive user event handling    
    /// </summary>
    /// <param name="sender">System.Object type param containing the data</param>
    /// <param name="e">System.EventArgs type param containing the global arguments</param>
    private void ComboBoxItem_EditValueChanged(object sender, EventArgs e)
    {
      // EditValueChanged also fires when EditValue is set in code, for example through Text or
      // SelectedItem, so those setters also reach the command.
      this.accessGuiCommand.CallPrimaryEventHandler(EventArgs.Empty);
    }

    /// <summary>
    /// This is the event handler for toolbar items (o.e. Edit button) managed explicit in the BarKeeper toolbar
    /// decoupling class.
    /// The handling mechanism explicit forward the GUI decoupling mechanism for the exclusive user event handling    
    /// </summary>
    /// <param name="sender">System.Object type param containing the data</param>
    /// <param name="e">System.EventArgs type param containing the global arguments</param>
    private void EditButtonItem_EditValueChanged(object sender, EventArgs e)
    {
      this.accessGuiCommand.CallPrimaryEventHandler(EventArgs.Empty);
    }

    
    /// <summary>
    /// A small method to add the image to the imagelist while increment the imagelist counter
    /// BarKeeperPart.IconImageListCounter is the mandatory step to add the index properly
    /// </summary>
    /// <param name="gUICommandIcon">The image of the IGuiCommand icon.</param>
    private static void AddIconToImageList(System.Drawing.Image gUICommandIcon)
    {
      //increment the imageList counter of the global dictionary in the BarKeeperPart wrapper
      BarKeeperPart.IconImageListCounter++;

      //add the image into the imagelist
      BarKeeperPart.IconImageList.Images.Add(gUICommandIcon);
    }
    #endregion
  }
}
