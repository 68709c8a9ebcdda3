namespace Rallavik.UseTerm.Abstract.UI
{
   using System.Windows.Forms;
using System;
   using Rallavik.UseTerm.Abstract.Utils;

   /// <summary>
   /// Term view item
   /// </summary>
   public class TermViewItem
   {
      /// <summary>Term</summary>
      public Term Term;

      /// <summary>
      /// Term name
      /// </summary>
      public string Name;

      /// <summary>
      /// Containing document
      /// </summary>
      public string Document;

      /// <summary>
      /// Term location
      /// </summary>
      public string Location;

      /// <summary>
      /// Description
      /// </summary>
      public string Description;

      /// <summary>
      /// Child term if present
      /// </summary>
      public Term ChildTerm = null;

      /// <summary>
      /// Child term name if present
      /// </summary>
      public string ChildName = null;

      /// <summary>
      /// Description
      /// </summary>
      public string ChildDescription; 

      /// <summary>
      /// FullId
      /// </summary>
      public string FullId;

      /// <summary>Ctor</summary>
      public TermViewItem(Term term, TermProvider termProvider)
      {
         // A child term is shown under its parent: Name, Term and Description come from the
         // parent, and the term itself goes to the Child fields. If the parent lookup fails, those
         // parent fields stay null.
         if (term.ParentId != null)
         {
            Term parent = null;
            if (termProvider.TryGetById(term.ParentId, out parent))
            {
               this.Name = parent.Name;
               this.Term = parent;
               this.Description = parent.Description;
            }

            this.ChildName = term.Name;
            this.ChildTerm = term;
            this.ChildDescription = term.Description;
         }
         else
         {
            this.Name = term.Name;
            this.Term = term;
            this.Description = term.Description;
         }

         // Parent and child ids are joined with "|". A parent "a" with child "b" gives "a|b", and
         // a top-level term "a" gives "a|", because null joins as empty.
         this.FullId = string.Join("|", 
            this.Term.GetTermIdOrNull(), 
            this.ChildTerm.GetTermIdOrNull());

         // Document and folder always come from the given term's location, even when Term holds
         // the parent.
         this.Document = PathRoutines.GetFileName(term.Location.Uri);
         this.Location = PathRoutines.GetParentFolderPath(term.Location.Uri);
      }

      /// <summary>
      /// Compose Term Name and Child Term name
      /// </summary>
      /// <param name="name"></param>
      /// <param name="childName"></param>
      /// <returns></returns>
      public static string ComposeText(string name, string childName)
      {
         // Uses the same "|" join as FullId, so ("x", null) gives "x|".
         return string.Join("|", name, childName);
      }
   }

   /// <summary>
   /// Term view item extension
   /// </summary>
   public static class TermViewItemExtensionMethod
   {
      /// <summary>
      /// Cast list view item to term view item
      /// </summary>
      /// <param name="listViewItem"></param>
      /// <returns></returns>
      public static TermViewItem AsTermViewItem(this ListViewItem listViewItem)
      {
         // A null Tag gives null, and a Tag of any other type throws InvalidCastException.
         return (TermViewItem)listViewItem.Tag;
      }

      /// <summary>
      /// Return id of nullable term
      /// </summary>
      /// <param name="nullableTerm"></param>
      /// <returns></returns>
      public static string GetTermIdOrNull(this Term nullableTerm)
      {
         return nullableTerm != null ? nullableTerm.Id : null;
      }
   }
}
