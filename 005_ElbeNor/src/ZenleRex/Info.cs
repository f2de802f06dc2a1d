/*
 * Holds per-dependant data for the tax engine: childcare expense rows, federal and provincial
 * transfer line amounts, and a child record with identity, income, medical, tuition and claim
 * fields. ChildInfo owns a collection of ChildCareExp rows and one DependTrsfer. Its MakeCopy
 * overwrites the receiving record from another one, building new expense rows and a new transfer
 * object, so the two records share no mutable parts. Two static arrays give relation labels in
 * French and English at matching indices.
 */
using System;
using ZenleRex.TaxEngine;

namespace ZenleRex
{
    /// <summary>
    /// One childcare expense entry; the default constructor zeroes every amount and the board and
    /// sets an empty organization number.
    /// </summary>
    public class ChildCareExp
    {
        public Double Exp;			// estimated childcare expenses
        public Double ExpQC;		// eligible childcare expenses (QC)
        public Double ExpFed;		// eligible childcare expenses (Fed)
        public String Org;			// daycare organization number
        public Int32 Board;			// daycare board

        public ChildCareExp()
        {
            Exp = 0;
            ExpQC = 0;
            ExpFed = 0;
            Org = "";
            Board = 0;					
        }
        /// <summary>
        /// Parameter order differs from field order: the fifth argument, fedqc, fills ExpFed.
        /// ChildInfo.MakeCopy passes ExpQC and then ExpFed, so each value lands back in its own
        /// field.
        /// </summary>
        public ChildCareExp(String org, Int32 brd, Double exp, Double expqc, Double fedqc)
        {
            Exp = exp;
            ExpQC = expqc;
            ExpFed = fedqc;
            Org = org;
            Board = brd;
        }
    }

    public class DependTrsfer
    {
        public bool canClaimIt;
        public Double fedLine2;
        public bool fedLine2Over;
        public Double fedLine4;
        public bool fedLine4Over;
        public Double fedLine6;
        public Double provLine2;
        public bool provLine2Over;
        public Double provLine4;
        public bool provLine4Over;
        public Double provLine6;

        public DependTrsfer()
        {
            canClaimIt = false;
            fedLine2 = 0;
            fedLine2Over = false;
            fedLine4 = 0;
            fedLine4Over = false;
            fedLine6 = 0;
            provLine2 = 0;
            provLine2Over = false;
            provLine4 = 0;
            provLine4Over = false;
            provLine6 = 0;
        }
        /// <summary>
        /// Returns a new object with each of the eleven fields copied. All of them are value types,
        /// so the copy and the original share no state.
        /// </summary>
        public DependTrsfer MakeCopy()
        {
            DependTrsfer cp = new DependTrsfer();
            cp.canClaimIt = this.canClaimIt;
            cp.fedLine2 = this.fedLine2;
            cp.fedLine2Over = this.fedLine2Over;
            cp.fedLine4 = this.fedLine4;
            cp.fedLine4Over = this.fedLine4Over;
            cp.fedLine6 = this.fedLine6;
            cp.provLine2 = this.provLine2;
            cp.provLine2Over = this.provLine2Over;
            cp.provLine4 = this.provLine4;
            cp.provLine4Over = this.provLine4Over;
            cp.provLine6 = this.provLine6;
            return cp;
        }
    }

    public class ChildInfo
    {
        public String firstName;
        public String lastName;
        public String dob;			// date of birth
        public Double adoption;		// adoption coverage
        public Double adoptionP;	// adoption coverage (P)
        public ChildCareExpCollection _expenses;
        public String sin;
        public String infirm;		// 0,1,2
        public Double netIncome;
        public Double qcNetIncome;
        public bool incomeNil;
        public Double medicalExp_F;
        public Double medicalExp_P;
        public bool med_claim;
        public bool eligible_dep_claim;
        public bool infirm_claim;
        public bool caregiver_claim;	// Caregiver claim for child
        public Double tuitionTrsf;
        public bool tuitionTrsf_claim;
        public Double tuitionTrsf_P;
        public bool tuitionTrsf_P_claim;
        public Double tuitionTrsf_P2;
        public Double fitness;			// child fitness credit
        public Double arts;				// child art credit
        public Double medicalExpA;		// mediacl exp paid for that was not related to patient
        public bool medAov;				// med assumed over
        public Double medicalExpV;		// med exp transfer condition - vendor
        public Double medicalExpM;		// med exp transfer condition - medical
        public Double medicalExpO;		// med exp transfer condition - other
        public String relation;			// relation
        public String address;			// address - only in QC, relationship check
        public Boolean withTP;			// with taxpayer or supporting individual
        public String infirmDesc;		// description of infirmity
        public DependTrsfer transfer;

        /// <summary>
        /// Starts with empty strings, infirm set to "0", an empty expense collection and a fresh
        /// transfer object. withTP and both tuition transfer claim flags start true. The remaining
        /// flags, and amounts not set here such as adoptionP, fitness and the tuition amounts, keep
        /// their default of false or zero.
        /// </summary>
        public ChildInfo(String firstName, String lastName)
        {
            this.firstName = firstName;
            this.lastName = lastName;
            dob = "";
            _expenses = new ChildCareExpCollection();
            // The chained assignment sets all eight amounts on this line to zero.
            qcNetIncome = netIncome = medicalExp_P = medicalExp_F = medicalExpO = medicalExpM = medicalExpV = medicalExpA = 0;
            medAov = false;
            adoption = 0;
            sin = "";
            infirm = "0";
            relation = "";
            address = "";
            withTP = true;
            infirmDesc = "";
            tuitionTrsf_claim = true;
            tuitionTrsf_P_claim = true;
            transfer = new DependTrsfer();
        }
        /// <summary>
        /// Returns the collection itself, not a copy, so adding or removing rows through it changes
        /// this child's own expenses.
        /// </summary>
        public ChildCareExpCollection Expenses
        {
            get
            {
                return (_expenses);
            }
        }
        /// <summary>
        /// Copies from cp into this, overwriting every field of this with cp's value. The transfer
        /// object is replaced with a fresh copy rather than shared.
        /// </summary>
        public void MakeCopy(ChildInfo cp)
        {
            this.firstName = cp.firstName;
            this.lastName = cp.lastName;
            this.dob = cp.dob;
            this.address = cp.address;
            this.withTP = cp.withTP;

            this.netIncome = cp.netIncome;
            this.qcNetIncome = cp.qcNetIncome;
            this.adoption = cp.adoption;
            this.adoptionP = cp.adoptionP;
            this.incomeNil = cp.incomeNil;
            this.fitness = cp.fitness;
            this.arts = cp.arts;
            this.med_claim = cp.med_claim;
            this.eligible_dep_claim = cp.eligible_dep_claim;
            this.infirm_claim = cp.infirm_claim;
            this.caregiver_claim = cp.caregiver_claim;
            this.medicalExp_F = cp.medicalExp_F;
            this.medicalExp_P = cp.medicalExp_P;

            this.medicalExpA = cp.medicalExpA;
            this.medAov = cp.medAov;
            this.medicalExpV = cp.medicalExpV;
            this.medicalExpM = cp.medicalExpM;
            this.medicalExpO = cp.medicalExpO;
            this.tuitionTrsf = cp.tuitionTrsf;
            this.tuitionTrsf_claim = cp.tuitionTrsf_claim;
            this.tuitionTrsf_P = cp.tuitionTrsf_P;
            this.tuitionTrsf_P_claim = cp.tuitionTrsf_P_claim;
            this.tuitionTrsf_P2 = cp.tuitionTrsf_P2;
            this.transfer = cp.transfer.MakeCopy();
            this.sin = cp.sin;
            this.infirm = cp.infirm;
            this.relation = cp.relation;
            this.infirmDesc = cp.infirmDesc;
            // Clearing first means the result holds only cp's rows; without it, old rows would
            // remain alongside the copied ones. Each row is rebuilt as a new ChildCareExp, so
            // editing one record's rows leaves the other's untouched. For example, a cp with two
            // rows leaves this with exactly two new rows holding the same values.
            this._expenses.Clear();
            for (int zz = 0; zz < cp.Expenses.Count; zz++)
                this._expenses.Add(new ChildCareExp(cp.Expenses[zz].Org,cp.Expenses[zz].Board,cp.Expenses[zz].Exp,cp.Expenses[zz].ExpQC,cp.Expenses[zz].ExpFed));
        }

        /// <summary>
        /// French relation labels, index-aligned with Relation_en. Both arrays hold 15 entries,
        /// with daughter at index 0 and other at index 14, so an index picked in one language names
        /// the same relation in the other.
        /// </summary>
        public static String[] Relation_fr = {
                            "Fille",
                            "Fils",
                            "Petite-fille",
                            "Petit-fils",
                            "Nièce",
                            "Neveu",
                            "Soeur",
                            "Frère",
                            "Tante",
                            "Oncle",
                            "Mère",
                            "Père",
                            "Grand-mère",
                            "Grand-père",
                            "Autre",
                        };
        /// <summary>
        /// English relation labels; adding or reordering an entry needs the same change in
        /// Relation_fr to keep the indices aligned.
        /// </summary>
        public static String[] Relation_en = {
                            "Daughter",
                            "Son",
                            "Granddaughter",
                            "Grandson",
                            "Niece",
                            "Nephew",
                            "Sister",
                            "Brother",
                            "Aunt",
                            "Uncle",
                            "Mother",
                            "Father",
                            "Grandmother",
                            "Grandfather",
                            "Other",
                        };
    }
}
