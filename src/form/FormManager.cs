using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.ui;
using java.lang;
using surface;

namespace form
{
	/// <summary>
	/// The form stack. Only the top form is updated; every form is drawn, bottom to top. Forms are
	/// reused, so Init runs on each push or change, Finish on the removed form and Resume on the
	/// form that comes back to the top. An empty stack ends the program.
	/// </summary>
	public class FormManager
	{
		static FormManager instance_;
		readonly List<FormBase> forms_ = new List<FormBase>();
		FormBase current_;
		Graphics g_;
		int frames_;
		int fps_;
		long fpsTime_;

		public static FormManager GetInstance()
		{
			return instance_ ?? (instance_ = new FormManager());
		}

		public bool Push(FormBase form)
		{
			forms_.Add(form);
			form.Init();
			return true;
		}

		/// <summary>Puts form directly above parent (on top when parent is not stacked).</summary>
		public bool Push(FormBase parent, FormBase form)
		{
			int i = forms_.IndexOf(parent);
			forms_.Insert(i < 0 ? forms_.Count : i + 1, form);
			form.Init();
			return true;
		}

		public bool Pop()
		{
			return Remove(GetTopForm());
		}

		/// <summary>Takes a form out of the stack, wherever it is.</summary>
		public bool Remove(FormBase form)
		{
			bool top = form == GetTopForm();
			if (!forms_.Remove(form))
			{
				return false;
			}
			form.Finish();
			if (top && forms_.Count > 0)
			{
				GetTopForm().Resume();
			}
			return true;
		}

		/// <summary>Clears the stack and makes form the only one (every caller passes keep false).</summary>
		public bool ChangeCurrentForm(FormBase form, bool keep)
		{
			RemoveAllForms();
			return Push(form);
		}

		public bool ChangeCurrentForm(FormBase form)
		{
			return ChangeCurrentForm(form, false);
		}

		public bool RemoveAllForms()
		{
			while (forms_.Count > 0)
			{
				FormBase f = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				f.Finish();
			}
			return true;
		}

		public FormBase GetTopForm()
		{
			return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
		}

		/// <summary>The form whose Update runs now (the top one at the frame's start), while it is stacked.</summary>
		public FormBase GetCurrentForm()
		{
			return current_ != null && forms_.Contains(current_) ? current_ : GetTopForm();
		}

		/// <summary>Index 0 is the bottom form.</summary>
		public FormBase GetForm(int index)
		{
			return index < forms_.Count ? forms_[index] : null;
		}

		/// <summary>One frame: touch input, then the top form. False once the stack is empty.</summary>
		public bool Update()
		{
			if (forms_.Count == 0)
			{
				return false;
			}
			GameView.GetInstance().ProcessTouch(GetTopForm());
			current_ = GetTopForm();
			current_.Update();
			return forms_.Count > 0;
		}

		public void Draw(Graphics g)
		{
			g_ = g;
			DrawAllForms();
			frames_++;
			long now = JSystem.CurrentTimeMillis();
			if (now - fpsTime_ >= 1000)
			{
				fps_ = frames_;
				frames_ = 0;
				fpsTime_ = now;
			}
		}

		/// <summary>Draws every form now, bottom to top, into the screen of the last frame.</summary>
		public void DrawAllForms()
		{
			if (g_ == null)
			{
				return;
			}
			foreach (FormBase f in forms_.ToArray())
			{
				// Only the top form's touch areas are kept.
				GameView.GetInstance().ClearTouch();
				f.Draw(g_);
			}
		}

		public int GetFps()
		{
			return fps_;
		}
	}
}
