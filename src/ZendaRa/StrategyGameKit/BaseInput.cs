/*
 * Holds a character's current input state, made of axes and a set of buttons, and raises a change
 * event whenever an axis or button is assigned through its property. Each button setter also
 * records that DOWN was written. LateUpdate then turns every such button back to NONE by writing
 * the backing field directly, so that reset raises no event. A DOWN is therefore readable for the
 * rest of the frame it was written in and is gone the next frame unless written again.
 */
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Input Event Extended Args
    /// </summary>
    public class InputEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing in this class fills this: every event here is raised with null arguments, so
        /// handlers must read the state from the sender.
        /// </summary>
        public ButtonState ButtonState;

        public InputEventArgs()
        {

        }
    }

    /// <summary>
    /// Base class of input.
    /// </summary>
    public class BaseInput : MonoBehaviour
    {
        /// <summary>
        /// Backing field behind HorizontalAxis; assign through the property when OnHorizontalAxis
        /// subscribers must hear of the change.
        /// </summary>
        protected float horizontalAxis;

        /// <summary>
        /// Backing field behind Axis; writing it directly skips OnAxis.
        /// </summary>
        protected Vector2 axis;

        /// <summary>
        /// LateUpdate writes these button fields directly to reset them, which is how it avoids
        /// raising the button events.
        /// </summary>
        protected ButtonState jumpButton;
        protected ButtonState rollButton;
        protected ButtonState actionButton;
        protected ButtonState skill1Button;
        protected ButtonState skill2Button;
        protected ButtonState skill3Button;
        protected ButtonState switchGunButton;
        protected ButtonState addAmmoButton;

        /// <summary>
        /// One flag per button, set when that button's setter receives DOWN and cleared by
        /// LateUpdate; it marks the buttons that must return to NONE at the end of the frame.
        /// </summary>
        private bool actionButtonDown = false;
        private bool rollButtonDown = false;
        private bool skillButton1Down = false;
        private bool skillButton2Down = false;
        private bool skillButton3Down = false;
        private bool jumpButtonDown = false;
        private bool switchGunButtonDown = false;
        private bool addAmmoButtonDown = false;

        /// <summary>
        /// Event when horizontal axis state changes.
        /// </summary>
        public event EventHandler<InputEventArgs> OnHorizontalAxis;
        /// <summary>
        /// Event when axis changes.
        /// </summary>
        public event EventHandler<InputEventArgs> OnAxis;
        /// <summary>
        /// The event triggered when player pressed jump button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnJumpButton;
        /// <summary>
        /// The event triggered when player pressed roll button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnRollButton;
        /// <summary>
        /// The event triggered when player pressed action button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnActionButton;
        /// <summary>
        /// The event triggered when player pressed skill1 button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnSkill1Button;
        /// <summary>
        /// The event triggered when player pressed skill2 button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnSkill2Button;
        /// <summary>
        /// The event triggered when player pressed skill3 button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnSkill3Button;
        /// <summary>
        /// The event triggered when player pressed switch gun button.
        /// </summary>
        public event EventHandler<InputEventArgs> OnSwitchGunButton;
        /// <summary>
        /// The event triggered when player supplement bullets.
        /// </summary>
        public event EventHandler<InputEventArgs> OnAddAmmoButton;

        /// <summary>
        /// Horizontal axis.
        /// </summary>
        public virtual float HorizontalAxis
        {
            get { return horizontalAxis; }
            set
            {
                horizontalAxis = value;

                // Raised with null arguments after the field is stored, so handlers read the new
                // value from HorizontalAxis itself.
                if (OnHorizontalAxis != null)
                    OnHorizontalAxis(this, null);
            }
        }

        /// <summary>
        /// Horizontal axis direction, 0 means no movement.
        /// </summary>
        public virtual int HorizontalAxisDigital
        {
            // Auto-property with no event and no end-of-frame reset; it keeps its value until
            // written again.
            get;
            set;
        }

        /// <summary>
        /// Horizontal axis button state.
        /// </summary>
        public virtual ButtonState HorizontalAxisState
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike HorizontalAxis and Axis, the vertical values and the axis states raise no event
        /// when assigned.
        /// </summary>
        public virtual float VerticalAxis
        {
            get;
            set;
        }

        public virtual int VerticalAxisDigital
        {
            get;
            set;
        }

        public virtual ButtonState VerticalAxisState
        {
            get;
            set;
        }

        /// <summary>
        /// Axis of input, like Vector2 (H direction value,V direction value).
        /// </summary>
        public virtual Vector2 Axis
        {
            get { return axis; }
            set
            {
                axis = value;

                // Same null-argument event pattern as HorizontalAxis.
                if (OnAxis != null)
                    OnAxis(this, null);
            }
        }

        /// <summary>
        /// Axis of input button state.
        /// </summary>
        public virtual ButtonState AxisState
        {
            get;
            set;
        }

        /// <summary>
        /// Jump button.
        /// </summary>
        public virtual ButtonState JumpButton
        {
            get { return jumpButton; }
            set
            {
                // Only DOWN sets the reset flag. Writing DOWN and then any other state in the same
                // frame still leaves the flag set, so LateUpdate replaces that later state with
                // NONE.
                if (value == ButtonState.DOWN)
                {
                    jumpButtonDown = true;
                }

                // Stored before the event fires, so a handler reading JumpButton sees the value
                // just written.
                jumpButton = value;

                if (OnJumpButton != null)
                    OnJumpButton(this, null);
            }
        }

        /// <summary>
        /// Roll button.
        /// </summary>
        public virtual ButtonState RollButton
        {
            get { return rollButton; }
            // The roll, action, skill, switch-gun and add-ammo buttons repeat the jump button's
            // sequence: flag on DOWN, store, then raise.
            set
            {
                if (value == ButtonState.DOWN)
                {
                    rollButtonDown = true;
                }

                rollButton = value;

                if (OnRollButton != null)
                    OnRollButton(this, null);
            }
        }


        /// <summary>
        /// Action button.
        /// </summary>
        public virtual ButtonState ActionButton
        {
            get
            {
                return actionButton;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    actionButtonDown = true;
                }

                actionButton = value;

                if (OnActionButton != null)
                    OnActionButton(this, null);
            }
        }

        /// <summary>
        /// Skill1 button.
        /// </summary>
        public virtual ButtonState Skill1Button
        {
            get
            {
                return skill1Button;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    skillButton1Down = true;
                }

                skill1Button = value;

                if (OnSkill1Button != null)
                    OnSkill1Button(this, null);
            }
        }

        /// <summary>
        /// Skill2 button.
        /// </summary>
        public virtual ButtonState Skill2Button
        {
            get
            {
                return skill2Button;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    skillButton2Down = true;
                }

                skill2Button = value;

                if (OnSkill2Button != null)
                    OnSkill2Button(this, null);
            }
        }

        /// <summary>
        /// Skill3 button.
        /// </summary>
        public virtual ButtonState Skill3Button
        {
            get
            {
                return skill3Button;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    skillButton3Down = true;
                }

                skill3Button = value;

                if (OnSkill3Button != null)
                    OnSkill3Button(this, null);
            }
        }

        /// <summary>
        /// Switch gun button.
        /// </summary>
        public virtual ButtonState SwitchGunButton
        {
            get
            {
                return switchGunButton;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    switchGunButtonDown = true;
                }

                switchGunButton = value;

                if (OnSwitchGunButton != null)
                    OnSwitchGunButton(this, null);
            }
        }

        public virtual ButtonState AddAmmoButton
        {
            get
            {
                return addAmmoButton;
            }
            set
            {
                if (value == ButtonState.DOWN)
                {
                    addAmmoButtonDown = true;
                }

                addAmmoButton = value;

                if (OnAddAmmoButton != null)
                    OnAddAmmoButton(this, null);
            }
        }

        /// <summary>
        /// Unity calls LateUpdate once per frame after every Update, so a DOWN written during
        /// Update stays readable for the rest of that frame and reads NONE on the next one.
        /// Resetting through the backing fields raises no event and does not set the flag again.
        /// </summary>
        private void LateUpdate()
        {
            // Example: ActionButton receives DOWN during Update of frame n. Here actionButtonDown
            // is true, so both the flag and actionButton are cleared, and frame n+1 starts with
            // NONE.
            if (actionButtonDown)
            {
                actionButtonDown = false;
                actionButton = ButtonState.NONE;
            }

            if (rollButtonDown)
            {
                rollButtonDown = false;
                rollButton = ButtonState.NONE;
            }

            if (skillButton1Down)
            {
                skillButton1Down = false;
                skill1Button = ButtonState.NONE;
            }

            if (skillButton2Down)
            {
                skillButton2Down = false;
                skill2Button = ButtonState.NONE;
            }

            if(skillButton3Down)
            {
                skillButton3Down = false;
                skill3Button = ButtonState.NONE;
            }

            if (jumpButtonDown)
            {
                jumpButtonDown = false;
                jumpButton = ButtonState.NONE;
            }

            if (switchGunButtonDown)
            {
                switchGunButtonDown = false;
                switchGunButton = ButtonState.NONE;
            }

            // Buttons that did not receive DOWN this frame are left alone, so a state written
            // without DOWN persists across frames.
            if (addAmmoButtonDown)
            {
                addAmmoButtonDown = false;
                addAmmoButton = ButtonState.NONE;
            }
        }

    }
}
