using System.Drawing;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The WITB check of the print wizard, shown when the return (ZP) may be eligible for the Working
    /// Income Tax Benefit: three yes/no questions on what rules the benefit out. A Yes means the return
    /// is not eligible; three No answers mean it may be, and Schedule 6 should be completed first.
    /// VP is raised once the answers decide it, completed when the return is not eligible.
    /// </summary>
    public class BX : UserControl
    {
        public delegate void SX(object sender, bool completed);

        public event SX VP;

        private static readonly string[] EnglishQuestions =
        {
            "Were you a full-time student for more than 13 weeks in the year (and had no eligible dependant)?",
            "Were you confined to a prison or similar institution for 90 days or more in the year?",
            "Were you exempt from tax in Canada at any time in the year (for example, as an officer or servant of another country)?"
        };
        private static readonly string[] FrenchQuestions =
        {
            "Étiez-vous étudiant à temps plein pendant plus de 13 semaines dans l'année (sans personne à charge admissible)?",
            "Étiez-vous détenu dans une prison ou un établissement semblable pendant 90 jours ou plus dans l'année?",
            "Étiez-vous exonéré d'impôt au Canada à un moment de l'année (par exemple, comme agent ou fonctionnaire d'un autre pays)?"
        };

        private readonly RadioButton[] yes = new RadioButton[3];
        private readonly RadioButton[] no = new RadioButton[3];
        private readonly Label result = new Label();
        private readonly bool french = YFI.B == TaxFormLanguage.French;

        public TaxEngineManager ZP { get; set; }

        public BX()
        {
            Label title = new Label();
            title.Text = french ? "Admissibilité à la prestation fiscale pour le revenu de travail (PFRT)" : "Working Income tax benefit (WITB) eligibility";
            title.Font = new Font(Font, FontStyle.Bold);
            title.SetBounds(8, 8, 600, 20);
            Controls.Add(title);
            string[] questions = french ? FrenchQuestions : EnglishQuestions;
            for (int i = 0; i < questions.Length; i++)
            {
                Panel row = new Panel();
                row.SetBounds(8, 40 + i * 70, 610, 64);
                Label question = new Label();
                question.Text = questions[i];
                question.SetBounds(0, 0, 610, 34);
                yes[i] = new RadioButton();
                yes[i].Text = french ? "Oui" : "Yes";
                yes[i].SetBounds(20, 36, 80, 24);
                no[i] = new RadioButton();
                no[i].Text = french ? "Non" : "No";
                no[i].SetBounds(110, 36, 80, 24);
                yes[i].CheckedChanged += Answered;
                no[i].CheckedChanged += Answered;
                row.Controls.AddRange(new Control[] { question, yes[i], no[i] });
                Controls.Add(row);
            }
            result.SetBounds(8, 260, 610, 60);
            Controls.Add(result);
        }

        private void Answered(object sender, System.EventArgs e)
        {
            bool anyYes = yes[0].Checked || yes[1].Checked || yes[2].Checked;
            bool allNo = no[0].Checked && no[1].Checked && no[2].Checked;
            if (allNo)
            {
                result.Text = french
                    ? "Cette déclaration pourrait donner droit à la PFRT. Appuyez sur Annuler et remplissez l'annexe 6 pour calculer la PFRT avant d'imprimer la déclaration."
                    : "This return may be eligible for the WITB. Please press Cancel and complete Schedule 6 to calculate the WITB credit before printing the return.";
            }
            if (anyYes)
            {
                result.Text = french
                    ? "Cette déclaration ne donne pas droit à la prestation fiscale pour le revenu de travail (PFRT). Appuyez sur Suivant pour continuer."
                    : "This return is not eligible for the Working Income tax benefit (WITB). Press Next to continue.";
            }
            if ((anyYes || allNo) && VP != null)
                VP(this, anyYes);
        }
    }
}
